// What the game does, each part through the scenes that the start builds, stepping the stand-in's clock.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives the registered scenes by stepping the engine by hand; Run turns seconds into
/// frames at 50 a second, so Run(1) is 50 steps. Tests share static state such as Random's seed,
/// StaticHolder volumes, player.isAlive and DamnGenerate.AliveDamnCount, which is why the assembly
/// turns off parallel runs and why some tests read a count first and compare against it afterwards.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs once before any test here, so SceneManager.LoadScene can find scenes by index.
    /// </summary>
    static GameTests()
    {
        Program.RegisterScenes();
    }

    /// <summary>
    /// Loads a scene; a roll, where given, is what the scene's first Random.Range(1, 101) gives.
    /// </summary>
    static void Load(int scene, int roll = 0)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
        // Seeding comes after the first step, so the roll lands on the first Range call made after
        // that step; a roll of 0 leaves Random as it is.
        if (roll > 0)
        {
            Seed(roll);
        }
    }

    /// <summary>
    /// The arena with its event cycle switched off, for the rules of single parts.
    /// </summary>
    static void Quiet()
    {
        Load(2);
        // With the generator disabled, the step below starts no new event, so single parts can be
        // checked without an event changing the arena.
        Object.FindObjectOfType<EventGenerator>().enabled = false;
        Engine.Step();
    }

    /// <summary>
    /// Tries seeds 0, 1, 2 and so on, spending one draw on each, until a seed's first Range(1, 101)
    /// equals the roll. It then seeds again with that seed so the scene's next draw repeats it. The
    /// search only ends for rolls from 1 to 100, the range that call can return.
    /// </summary>
    static void Seed(int roll)
    {
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            if (Random.Range(1, 101) == roll)
            {
                Random.InitState(seed);
                return;
            }
        }
    }

    static void Run(float seconds)
    {
        // Rounds to the nearest frame count: Run(0.2f) is 10 frames and Run(3.9f) is 195, and the
        // added 0.5 keeps a product such as 9.9999 from losing a frame.
        for (int frame = 0; frame < Mathf.FloorToInt(seconds * 50 + 0.5f); frame++)
        {
            Engine.Step();
        }
    }

    static T Field<T>(object obj, string name)
    {
        // GetField returns null when the private instance field is missing, so a wrong name ends
        // in a NullReferenceException rather than a default value.
        return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;
    static GameObject Hero => GameObject.Find("Player");
    static int Health => Field<int>(Hero.GetComponent<player>(), "_health");
    static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;

    static GameObject Spawn(string prefab, float x, float z)
    {
        // The prefab is read from DamnGenerate's private field of that name and placed at height 1
        // at the given x and z.
        return Object.Instantiate(Field<GameObject>(Object.FindObjectOfType<DamnGenerate>(), prefab), new Vector3(x, 1, z), Quaternion.identity);
    }

    static void Bullet(GameObject target)
    {
        // The bullet has no Rigidbody, so Physics.Simulate reports its overlap only if the target
        // carries one; the single step lets that overlap be found.
        GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
        bullet.transform.position = target.transform.position;
        bullet.AddComponent<BoxCollider>();
        Engine.Step();
    }

    [Fact]
    public void IntroPlaysUntilItsEndOrEscapeThenLoadsTheArena()
    {
        Load(1);
        Engine.Step();
        Assert.NotNull(Object.FindObjectOfType<CutScene>());
        // 195 frames in, the video is still playing, and 10 frames later the arena is loaded,
        // which brackets the intro's end near four seconds.
        Run(3.9f);
        Assert.True(Object.FindObjectOfType<VideoPlayer>().isPlaying);
        Run(0.2f);
        Assert.NotNull(Object.FindObjectOfType<EventGenerator>());

        Load(1);
        Run(1);
        Input.Press(KeyCode.Escape);
        Engine.Step();
        Assert.NotNull(Object.FindObjectOfType<EventGenerator>());
    }

    [Fact]
    public void HealthEventShowsItsTextAndMaterialAndRunsItsTenSeconds()
    {
        // Roll 80 falls in the range 80 to 100, which selects event 1.
        Load(2, 80);
        Engine.Step();
        EventGenerator events = Object.FindObjectOfType<EventGenerator>();
        Assert.Equal("Выпало сердечко!!!", Text("CurrentEvent"));
        Assert.Equal("HeartMaterial", GameObject.Find("ArenaFloor").GetComponent<Renderer>().sharedMaterial.name);
        Assert.Equal("HeartMaterial", GameObject.Find("ArenaWalls").GetComponent<Renderer>().sharedMaterial.name);
        Assert.Equal("00 : 09", Text("Timer"));
        // The counter is still 1 at 9.9 seconds and 2 at 10.1, which brackets the event's length
        // at ten seconds.
        Run(9.9f);
        Assert.Equal(1, events.EventCounter);
        Assert.Equal("Выпало сердечко!!!", Text("CurrentEvent"));
        Assert.Equal("", Text("EnemiesLeft"));
        Run(0.2f);
        Assert.Equal(2, events.EventCounter);
    }

    [Fact]
    public void EachRollRangePicksItsEvent()
    {
        Quiet();
        EventGenerator events = Object.FindObjectOfType<EventGenerator>();
        // Each pair is one end of a roll range: 1 to 27 gives event 4, 28 to 53 gives 3, 54 to 79
        // gives 2 and 80 to 100 gives 1.
        foreach ((int roll, int number) in new[] { (1, 4), (27, 4), (28, 3), (53, 3), (54, 2), (79, 2), (80, 1), (100, 1) })
        {
            Seed(roll);
            events.StartEvent();
            Assert.Equal(number, EventGenerator.EventNumber);
        }
    }

    [Fact]
    public void WaveCountsItsEnemiesAndOnceClearedAfterTenSecondsIsWon()
    {
        Load(2, 54);
        // High health keeps enemy contact over the 42 seconds from ending the run.
        Hero.GetComponent<player>().Set("_health", 1000);
        Run(2.1f);
        Assert.Equal("Чертята атакуют!!!", Text("CurrentEvent"));
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Damn").Length);
        Assert.Equal("Осталось врагов: " + DamnGenerate.AliveDamnCount, Text("EnemiesLeft"));
        Run(40);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Damn"));
        Assert.Equal("Чертята побеждены!", Text("CurrentEvent"));
        Assert.Equal("", Text("EnemiesLeft"));
        // The timer is zero-padded and fixed-width, so ordinal order matches time order and this
        // checks that at most five seconds are shown.
        Assert.True(string.CompareOrdinal(Text("Timer"), "00 : 05") <= 0);
    }

    [Fact]
    public void WaveSizeFollowsTheRoll()
    {
        Quiet();
        DamnGenerate waves = Object.FindObjectOfType<DamnGenerate>();
        // Pairs mark the ends of the size ranges: up to 19 gives 10, 20 to 49 gives 15, 50 to 69
        // gives 20, 70 to 89 gives 25 and 90 to 100 gives 30.
        foreach ((int roll, int size) in new[] { (19, 10), (20, 15), (49, 15), (50, 20), (69, 20), (70, 25), (89, 25), (90, 30), (100, 30) })
        {
            Seed(roll);
            waves.StartGenerate();
            Assert.Equal(size, DamnGenerate.AliveDamnCount);
        }
    }

    [Fact]
    public void EnemiesWalkToThePlayerAndTouchingItCostsHealth()
    {
        Quiet();
        int alive = DamnGenerate.AliveDamnCount;
        GameObject basic = Spawn("DamnPrefab", 8, 0);
        GameObject fast = Spawn("DamnFastPrefab", 0, 8);
        GameObject big = Spawn("DamnBibPrefab", -8, 0);
        Run(1);
        // Each enemy starts 8 from the origin, so after one second these distances mean speeds of
        // 2, 4 and 0.5; the last argument rounds both values to whole numbers before comparing.
        Assert.Equal(6, basic.transform.position.magnitude, 0);
        Assert.Equal(4, fast.transform.position.magnitude, 0);
        Assert.Equal(7.5, big.transform.position.magnitude, 0);
        Run(4);
        // Health starts at 5, as the death test shows. The fast and basic enemies arrive within
        // five seconds and cost one each, giving 3. The big one, at 0.5 a second, arrives near
        // sixteen seconds and costs two, giving 1.
        Assert.Equal(3, Health);
        Run(12);
        Assert.Equal(1, Health);
        Assert.Equal(alive - 3, DamnGenerate.AliveDamnCount);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Damn"));
    }

    [Fact]
    public void BulletsKillEnemiesBigOnesTakeTwoAndEnemiesPushApart()
    {
        Quiet();
        int alive = DamnGenerate.AliveDamnCount;
        Bullet(Spawn("DamnFastPrefab", 9, 9));
        Bullet(Spawn("DamnPrefab", 9, -9));
        GameObject big = Spawn("DamnBibPrefab", -9, 9);
        Bullet(big);
        // This second step is what lets the destroyed enemies and the bullet disappear before the
        // checks.
        Engine.Step();
        Assert.Equal(new[] { big }, GameObject.FindGameObjectsWithTag("Damn"));
        Assert.Null(GameObject.Find("Bullet"));
        Bullet(big);
        Engine.Step();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Damn"));
        Assert.Equal(alive - 3, DamnGenerate.AliveDamnCount);

        GameObject left = Spawn("DamnPrefab", -9, -9);
        // The two enemies start 0.5 apart, and half a second later they must be more than 1 apart
        // on x.
        GameObject right = Spawn("DamnPrefab", -8.5f, -9);
        Run(0.5f);
        Assert.True(right.transform.position.x - left.transform.position.x > 1);
    }

    [Fact]
    public void HealthPickupAppearsAtAPointAndHealsThePlayer()
    {
        Load(2, 80);
        Engine.Step();
        GameObject heart = Assert.Single(GameObject.FindGameObjectsWithTag("Health"));
        Assert.Equal(5, System.Math.Abs(heart.transform.position.x));
        Hero.transform.position = heart.transform.position;
        Engine.Step();
        // Walking onto the pickup raises the starting 5 to 6 and removes the pickup.
        Assert.Equal(6, Health);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Health"));
    }

    [Fact]
    public void FireballsFallWithMarkersShakeTheCameraAndHurtThePlayer()
    {
        Load(2, 28);
        Engine.Step();
        Transform camera = Object.FindObjectOfType<Vibrator>().transform;
        Vector3 still = camera.position;
        Meteorite[] fireballs = Object.FindObjectsOfType<Meteorite>();
        Assert.Equal(5, fireballs.Length);
        // The pairs are compared in the order each search returns them, and every marker is
        // expected at its fireball's x and z with y at 0.
        Assert.Equal(fireballs.Select(f => (f.transform.position.x, 0f, f.transform.position.z)),
            Object.FindObjectsOfType<DangerZone>().Select(d => (d.transform.position.x, d.transform.position.y, d.transform.position.z)));
        Run(1.8f);
        Assert.Equal(0, Count<Meteorite>());
        Assert.Equal(4, Health);
        // Being hit leaves the player at 4 health and below height 1.
        Assert.True(Hero.transform.position.y < 1);
        Assert.NotEqual(still, camera.position);
        Run(0.5f);
        Assert.Equal(still, camera.position);
        Run(0.7f);
        // The markers outlast the fireballs and are gone between 3.0 and 3.2 seconds after the
        // event starts.
        Assert.Equal(5, Count<DangerZone>());
        Run(0.2f);
        Assert.Equal(0, Count<DangerZone>());
    }

    [Fact]
    public void KakodemonsRiseFireOnceSinkAndGo()
    {
        Load(2, 1);
        // Two frames are enough for all three to appear.
        Run(0.04f);
        Kakodemon[] kakodemons = Object.FindObjectsOfType<Kakodemon>();
        Assert.Equal(new[] { true, false, false }, kakodemons.Select(k => k.GetComponent<SpriteRenderer>().flipX));
        Assert.Equal(new[] { -6f, 6f, 0f }, kakodemons.Select(k => k.transform.position.x));
        Run(1.3f);
        Assert.All(kakodemons, k => Assert.True(k.transform.position.y >= 3));
        // One fireball from each of the three.
        Assert.Equal(3, Count<Meteorite>());
        Run(2);
        Assert.All(kakodemons, k => Assert.True(k.transform.position.y < 3));
        Run(2.8f);
        Assert.Equal(3, Count<Kakodemon>());
        Run(0.2f);
        Assert.Equal(0, Count<Kakodemon>());
    }

    [Fact]
    public void DeathAtZeroShowsGameOverAndStopsEnemiesAndTimer()
    {
        Load(2, 80);
        Run(1);
        GameObject enemy = Spawn("DamnPrefab", 8, 0);
        Assert.Null(GameObject.Find("GameOverPanel"));
        // Health 5 minus 4 leaves the player alive, and one more point reaches zero, the point of
        // death.
        Hero.GetComponent<player>().HealthSystem(-4);
        Engine.Step();
        Assert.True(player.isAlive);
        Hero.GetComponent<player>().HealthSystem(-1);
        Engine.Step();
        Assert.False(player.isAlive);
        Assert.NotNull(GameObject.Find("GameOverPanel"));
        string timer = Text("Timer");
        Vector3 at = enemy.transform.position;
        Run(2);
        // Neither the timer text nor the enemy's position changes in the two seconds after death.
        Assert.Equal(timer, Text("Timer"));
        Assert.Equal(at, enemy.transform.position);
    }

    [Fact]
    public void VolumesAreStoredAndReachTheArena()
    {
        // These statics are set before the menu loads and reset at the end, since they carry over
        // into later tests.
        StaticHolder.music = 0.7f;
        StaticHolder.sound = 0.3f;
        Load(0);
        Engine.Step();
        MusicManager menu = Object.FindObjectOfType<MusicManager>();
        Assert.Equal((0.7f, 0.3f, 0.7f), (menu.sliderVolumeMusic.value, menu.sliderVolumeSound.value, menu.audio.volume));
        menu.sliderVolumeMusic.value = 0.4f;
        menu.SliderMusic();
        Assert.Equal((0.4f, 0.3f, 0.4f), (StaticHolder.music, StaticHolder.sound, menu.audio.volume));
        Load(2);
        Engine.Step();
        Assert.Equal(0.4f, GameObject.Find("MusicSource").GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, Hero.GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, GameObject.Find("Ambient").GetComponent<AudioSource>().volume);
        StaticHolder.music = StaticHolder.sound = 1f;
    }

    [Fact]
    public void ClicksPlayShotsNoSoonerThanTheDelayAndArrowsSetTheVolume()
    {
        Quiet();
        SoundManager shots = Hero.GetComponent<SoundManager>();
        AudioSource source = Hero.GetComponent<AudioSource>();
        // One click presses for a frame and releases for a frame, and the sound must stop on
        // release.
        bool Click()
        {
            Input.PressMouseButton(0);
            Engine.Step();
            bool playing = source.isPlaying;
            Input.ReleaseMouseButton(0);
            Engine.Step();
            Assert.False(source.isPlaying);
            return playing;
        }
        Assert.True(Click());
        Run(0.3f);
        // This press comes 17 frames, 0.34 seconds, after the first and plays nothing, while the
        // next comes at 0.58 seconds and plays, so the shot delay lies between the two.
        Assert.False(Click());
        Run(0.2f);
        Assert.True(Click());

        Input.Press(KeyCode.UpArrow);
        Engine.Step();
        Assert.Equal(1f, shots.volume);
        // Up at full volume leaves 1, and eleven downs end at exactly 0, so the volume is held
        // between 0 and 1.
        for (int press = 0; press < 11; press++)
        {
            Input.Press(KeyCode.DownArrow);
            Engine.Step();
        }
        Assert.Equal(0f, shots.volume);
    }

    [Fact]
    public void AmbientClipsFollowEachOtherWithGaps()
    {
        Quiet();
        NewSoundManager ambient = Object.FindObjectOfType<NewSoundManager>();
        AudioSource source = ambient.GetComponent<AudioSource>();
        List<float> starts = new List<float>();
        // 1000 frames is twenty seconds, and a start is a frame where the source turns from silent
        // to playing.
        for (int frame = 0; frame < 1000; frame++)
        {
            bool was = source.isPlaying;
            Engine.Step();
            if (source.isPlaying && !was)
            {
                starts.Add(Time.time);
            }
        }
        Assert.True(starts.Count > 7);
        // Zip pairs each start with the one before it, so every gap must lie between 0.99 and 2.53
        // seconds.
        Assert.All(starts.Skip(1).Zip(starts), pair => Assert.InRange(pair.First - pair.Second, 0.99f, 2.53f));
        Input.Press(KeyCode.DownArrow);
        Engine.Step();
        Assert.Equal(0.9f, ambient.volume);
    }

    [Fact]
    public void TitleAnimationStartsAfterThreeSeconds()
    {
        Load(0);
        // The title animation starts between 2.9 and 3.1 seconds.
        Run(2.9f);
        Animation title = Object.FindObjectOfType<Animation>();
        Assert.False(title.isPlaying);
        Run(0.2f);
        Assert.True(title.isPlaying);
    }

    [Fact]
    public void SlidesShowInTurnThenNone()
    {
        Load(0);
        // Joins the names of the slides that can currently be found, so a single shown slide gives
        // its own name and none gives an empty string.
        string Shown() => string.Join(",", new[] { "Slide1", "Slide2", "Slide3" }.Where(s => GameObject.Find(s) != null));
        Run(1.9f);
        Assert.Equal("Slide1", Shown());
        Run(0.2f);
        Assert.Equal("Slide2", Shown());
        Run(2);
        Assert.Equal("Slide3", Shown());
        Run(2);
        Assert.Equal("", Shown());
    }

    [Fact]
    public void RemovedFireballLeavesATurnedExplosionForASecond()
    {
        Quiet();
        GameObject fireball = Object.Instantiate(Field<GameObject>(Object.FindObjectOfType<MeteoriteGenerator>(), "MeteoritePrefab"), new Vector3(3, 9, 3), Quaternion.identity);
        // After the step the explosion must stand where the removed fireball was, turned 45
        // degrees about y, and disappear between 0.9 and 1.1 seconds later.
        Object.Destroy(fireball);
        Engine.Step();
        GameObject explosion = GameObject.Find("Explosion");
        Assert.Equal(fireball.transform.position, explosion.transform.position);
        Assert.Equal(new Vector3(0, 45, 0), explosion.transform.rotation.eulerAngles);
        Run(0.9f);
        Assert.NotNull(GameObject.Find("Explosion"));
        Run(0.2f);
        Assert.Null(GameObject.Find("Explosion"));
    }
}
