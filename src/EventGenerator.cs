using TMPro;
using UnityEngine;

/// <summary>
/// Picks random events one after another and runs the event timer and the on-screen texts.
/// </summary>
public class EventGenerator : MonoBehaviour
{
    private int _eventCounter;

    /// <summary>
    /// Codes set below: 4 flying kakodemons, 3 fireballs, 2 enemy wave, 1 health pickup.
    /// </summary>
    public static int EventNumber;

    public int EventCounter {  get { return _eventCounter; } }

    [SerializeField] Animator _animator;

    [Space]

    [SerializeField] private Material _material1;
    [SerializeField] private Material _material2;
    [SerializeField] private Material _material3;
    [SerializeField] private Material _material4;
    [SerializeField] private Renderer _gameObject1;
    [SerializeField] private Renderer _gameObject2;

    [Space]
    [SerializeField] private HealthGenerate _healthGenerate;
    [SerializeField] private DamnGenerate _damnGenerate;
    [SerializeField] private KakodemonGenerator _kakodemonGenerator;
    [SerializeField] private MeteoriteGenerator _meteoriteGenerator;

    [Space]
    [SerializeField] float _time;

    [SerializeField] TMP_Text _timerText;
    [SerializeField] TMP_Text _damnsLeftText;
    [SerializeField] TMP_Text _currentEventText;

    private float TimeLeft;
    public static bool TimerOn = false;

    // Start is called before the first frame update
    void Start()
    {
        StartEvent();       
    }


    //Выбирает, какое событие будет, в зависимости от процента
    public void StartEvent()
    {
        _eventCounter++;

        int percentage = Random.Range(1, 101);

        // 1-27 kakodemons, 28-53 fireballs, 54-79 enemy wave, 80-100 health; Range(1,101) never
        // reaches the else branch.
        if (1 <= percentage && percentage < 28)
        {
            EventFlyingKokodemons();
            EventNumber = 4;
        }

        else if (28 <= percentage && percentage < 54)
        {
            EventFallingFireballs();
            EventNumber = 3;
        }

        else if(54 <= percentage && percentage < 80)
        {
            EventDamnsSpawning();
            EventNumber = 2;
        }

        else if (80 <= percentage && percentage < 101)
        {
            EventHealthPresent();
            EventNumber = 1;
        }
        else
        {
            StartEvent();
        }
    }

    //Всем, кому нужно выдают hp
    void EventHealthPresent()
    {
        // Each event gives both renderers its own shared material, so every object using that
        // material changes.
        _gameObject1.sharedMaterial = _material1;
        _gameObject2.sharedMaterial = _material1;

        print("Выдача сердечка!");
        _currentEventText.text = "Выпало сердечко!!!";
        _healthGenerate.StartGenerate();
        TimerOn = true;
        // Each event sets its own length: health 10 s, wave 90 s, fireballs 20 s, kakodemons 40 s.
        TimeLeft = 10;
    }

    //Спавнись же!
    void EventDamnsSpawning()
    {
        _gameObject1.sharedMaterial = _material2;
        _gameObject2.sharedMaterial = _material2;
        _damnGenerate.StartGenerate();
        TimerOn = true;
        TimeLeft = 90f;
        _currentEventText.text = "Чертята атакуют!!!";
    }

    //Метеорит дождь, спасайся кто может!!!!! А лучше храни в себе амулет
    void EventFallingFireballs()
    {
        _gameObject1.sharedMaterial = _material3;
        _gameObject2.sharedMaterial = _material3;
        _meteoriteGenerator.StartGenerate();
        TimerOn = true;
        TimeLeft = 20f;
        _currentEventText.text = "Фаерболы падают с неба!!!";
    }

    //Эти # но мы не видим чувств
    void EventFlyingKokodemons()
    {
        _gameObject1.sharedMaterial = _material4;
        _gameObject2.sharedMaterial = _material4;
        _kakodemonGenerator.StartGenerate();
        TimerOn = true;
        TimeLeft = 40f;
        _currentEventText.text = "Кокодемоны атакуют!";
    }

    void Update()
    {
        // The timer freezes while the player is dead, so no new event starts.
        if (TimerOn && player.isAlive == true)
        {
            if (TimeLeft > 0)
            {    
                TimeLeft -= Time.deltaTime;
                UpdateTimeText();
               
                //если второй эвент и враги убиты
                if (EventNumber == 2 && DamnGenerate.AliveDamnCount <= 0 && TimeLeft < 80)
                {
                    _currentEventText.text = "Чертята побеждены!";
                    _damnsLeftText.text = "";
                    if (TimeLeft > 5)
                    {
                        TimeLeft = 5;
                    }
                }
            }
            else
            {
                // Clears the timer before StartEvent, which sets it again for the next event.
                TimerOn = false;
                StartEvent();
            }
        }
    }

    void UpdateTimeText()
    {
        // Clamps the last overshoot so the display never goes negative.
        if(TimeLeft < 0) 
        {
            TimeLeft = 0;
        }

        //таймер для второго эвента, когда враги на карте еще присутствуют
        if (EventNumber == 2 && TimeLeft > 0)
        {
            _damnsLeftText.text = "Осталось врагов: " + DamnGenerate.AliveDamnCount.ToString();
        }

        else if (EventNumber != 2 && TimeLeft <= 0)
        {
            _damnsLeftText.text = "";
        }

        // Example: 75.4 s left gives 1 min and 15 s, shown as "01 : 15".
        float minutes = Mathf.FloorToInt(TimeLeft / 60);
        float sec = Mathf.FloorToInt(TimeLeft % 60);

        _timerText.text = string.Format("{0:00} : {1:00}", minutes, sec);
    }
}
