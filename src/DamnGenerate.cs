using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Spawns an enemy wave and keeps the shared count of enemies still alive.
/// </summary>
public class DamnGenerate : MonoBehaviour
{
    [SerializeField] private GameObject[] EmptyGenerateDamn;

    [SerializeField] private GameObject DamnPrefab;

    [SerializeField] private GameObject DamnBibPrefab;

    [SerializeField] private GameObject DamnFastPrefab;

    private int _enemyCounter;

    /// <summary>
    /// Static, so every enemy type can decrement it on death; EventGenerator reads it.
    /// </summary>
    public static int AliveDamnCount;
    private int enemyAmount;

    public void StartGenerate()
    {
        _enemyCounter = 0;
        // 1..100: below 20 gives 10 enemies, 20-49 gives 15, 50-69 gives 20, 70-89 gives 25,
        // 90-100 gives 30.
        int percentage = Random.Range(1, 101);

        if (1 <= percentage && percentage < 20)
        {
            enemyAmount = 10;
            print("8");
        }

        else if(20 <= percentage && percentage < 50)
        {
            enemyAmount = 15;
            print("10");
        }

        else if(50 <= percentage && percentage < 70)
        {
            enemyAmount = 20;
            print("15");
        }
        else if(70 <= percentage && percentage < 90)
        {
            enemyAmount = 25;
            print("22");
        }
        else if(90 <= percentage && percentage < 101)
        {
            enemyAmount = 30;
            print("30");
        }

        StartCoroutine(Spawn(enemyAmount));

        // Set to the full wave size at once, even though enemies keep spawning 0.5 s apart
        // afterwards.
        AliveDamnCount = enemyAmount;
    }

    /// <summary>
    /// Each call waits 0.5 s, spawns one enemy and starts the next call, until _enemyCounter passes
    /// Col.
    /// </summary>
    IEnumerator Spawn(int Col)
    {
        yield return new WaitForSeconds(0.5f);
        _enemyCounter++;

        if (_enemyCounter <= Col)
        {
            // About 16% fast; otherwise a second roll of 31% makes a big one, so roughly 26% big
            // and 58% basic overall.
            if (Random.Range(1, 101) >= 85)
            {
                Instantiate(DamnFastPrefab, EmptyGenerateDamn[Random.Range(0, EmptyGenerateDamn.Length)].transform.position, Quaternion.identity);
                StartCoroutine(Spawn(enemyAmount));
            }
            else if (Random.Range(1, 101) >= 70)
            {
                Instantiate(DamnBibPrefab, EmptyGenerateDamn[Random.Range(0, EmptyGenerateDamn.Length)].transform.position, Quaternion.identity);
                StartCoroutine(Spawn(enemyAmount));
            }
            else
            {
                Instantiate(DamnPrefab, EmptyGenerateDamn[Random.Range(0, EmptyGenerateDamn.Length)].transform.position, Quaternion.identity);
                StartCoroutine(Spawn(enemyAmount));
            }

        }
    }
}
