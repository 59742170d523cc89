/*
 * Runs one round of the tunnel game: each frame it judges the front turnplate as it reaches the
 * camera, using a raycast from the center of the screen, and refills the queue of turnplates
 * ahead. Turnplates, their number texts and their halos sit in three queues kept in step, so when
 * one entry is dequeued its partners are dequeued too. Play starts a fresh round from Ready.
 * Restart builds plates in the opposite direction while the camera backs up, and the
 * camera-finished event flips them into the normal queue. Lost shows the failed UI, and End, run
 * on retry, destroys this round's objects so a new Battle can take its place.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class Battle : MonoBehaviour
{
    /// <summary>
    /// Ready has value 0, the default for state, so a new Battle stays in Ready until Play or
    /// Restart is called.
    /// </summary>
    public enum BattleState
    {
        Ready = 0,
        Restart = 1,
        Playing = 2,
        Lost = 3,
    }

    /// <summary>
    /// Set in Start, so a Battle that is added and restarted in the same frame is reachable here
    /// only from its first Update onward.
    /// </summary>
    public static Battle instance;

    /// <summary>
    /// Grows by MOVE_SPEED_DELTA for each scored plate and goes back to the default on loss;
    /// BattleCamera reads it to move the camera.
    /// </summary>
    private float _moveSpeed = cs.DEFAULT_MOVE_SPEED;
    public float moveSpeed
    {
        private set { _moveSpeed = value; }
        get { return _moveSpeed; }
    }

    private SpawnPool pool;
    /// <summary>
    /// Counts the plates created during a restart; it selects the shortcut plate and drives the
    /// countdown text.
    /// </summary>
    private int allRestartTurnplateCount;
    /// <summary>
    /// Keeps the interstitial video request to at most once per Battle instance.
    /// </summary>
    private bool hasRequestVideoAd;
    /// <summary>
    /// Plates built while restarting; when the camera finishes backing up they move, in reverse
    /// order, into turnplates.
    /// </summary>
    private Queue<GameObject> restartTurnplates = new Queue<GameObject>();
    private Queue<GameObject> turnplates = new Queue<GameObject>();
    /// <summary>
    /// The text and halo queues hold one entry per plate, in the same order as the plate queues
    /// (texts only when turnplateTextEnable), which is why every removal dequeues all of them
    /// together.
    /// </summary>
    private Queue<GameObject> turnplateTexts = new Queue<GameObject>();
    private Queue<GameObject> turnplateHalos = new Queue<GameObject>();

    /// <summary>
    /// Counts the non-relaxing plates created while playing; it labels each plate's text and picks
    /// the stage level in CreateRandomTurnplate. After a restart it is set to the number of
    /// surviving plates.
    /// </summary>
    public int allTurnplateCount { private set; get; }
    public BattleState state { private set; get; }

    /// <summary>
    /// Starts at -1, so with a score rate of 1 the first passed plate brings the score to 0.
    /// </summary>
    private int _score = -1;
    public int score
    {
        private set
        {
            _score = value;
            // Counts every assignment, so it tallies scored plates rather than points.
            scoreCount++;
            // The threshold is 40% of the best score, capped at 100, and the check below adds a
            // floor of 6: a best of 50 gives 20, a best of 400 gives 100, a best of 0 gives 6.
            int videoMinScore = Mathf.Min(100, (int)(PlayerProfile.maxScore * 0.4f));
            if (!hasRequestVideoAd && _score >= 6 && _score >= videoMinScore) {
                hasRequestVideoAd = true;
                AdHelper.RequestInterstitialVideo();
            }
        }
        get { return _score; }
    }
    public int scoreCount { private set; get; }

    void Start()
    {
        // A retry from the failed UI ends this Battle; End removes the observers registered with
        // this as target.
        EventManager.defaultInstance.AddObserver(EventName.BATTLE_RETRY_CLICKED, OnBattleRetryClickedEvent);
        // 触发事件
        EventManager.defaultInstance.Send(this, EventName.BATTLE_BEGAN, null);

        instance = this;
    }

    public void Play()
    {
        state = BattleState.Playing;

        Animator anim  =GetComponent<Animator>();

        anim.Play("game_start");

        // Play and Restart both count a played round and spend one rush chance if any is left.
        PlayerProfile.playedTimes++;

        if (PlayerProfile.rushChance > 0)
        {
            PlayerProfile.rushChance--;
            // The rush buff gets 80% of the previous score, so a last score of 50 gives 40.
            BuffManager.instance.AddBuff((int)BuffType.Rush, PlayerProfile.lastScore * 0.8f);
        }

        // The front sight is shown while playing and hidden again in Lost.
        GameObject canvas = GameObject.Find("Canvas").gameObject;
        if (canvas)
        {
            canvas.transform.Find("FrontSight").gameObject.SetActive(true);
        }

    }

    public void Restart()
    {
        // In the Restart state, SupplementTurnplates builds into restartTurnplates and
        // BattleCamera glides back instead of advancing.
        state = BattleState.Restart;

        // send an event
        EventManager.defaultInstance.Send(this, EventName.BATTLE_RESTART_BEGAN, null);

        // Lost slows time to half speed; restoring it here runs the restarted round at normal
        // speed.
        Time.timeScale = 1.0f;
        Debug.Log(Time.timeScale);
        Animator anim = GetComponent<Animator>();
        anim.Play("game_again");

        // The camera sends this event once it is near its target; the handler below switches the
        // round to Playing.
        EventManager.defaultInstance.AddObserver(EventName.BATTLE_CAMERA_RESTART_FINISHED, OnBattleCameraRestartFinishedEvent);
        PlayerProfile.playedTimes++;
        if (PlayerProfile.rushChance > 0)
        {
            PlayerProfile.rushChance--;
            BuffManager.instance.AddBuff((int)BuffType.Rush, PlayerProfile.lastScore * 0.8f);
        }


        GameObject canvas = GameObject.Find("Canvas").gameObject;
        if (canvas)
        {
            canvas.transform.Find("FrontSight").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Restart plates were queued from the restart start outward, so reversing them puts the last
    /// plate built first, the one furthest along the camera's backing-up direction. The text and
    /// halo queues are reversed in place, since source and destination are the same queue, so they
    /// stay matched to the plates.
    /// </summary>
    public void OnBattleCameraRestartFinishedEvent(object sender, EventName name, IEvent e)
    {
        state = BattleState.Playing;

        // move to turnplates
        ReveserQueue(turnplates, restartTurnplates, true);
        // move to turnplateTexts
        if (cs.turnplateTextEnable)
        {
            ReveserQueue(turnplateTexts, turnplateTexts, true);
        }
        // move to turnplateHalos
        ReveserQueue(turnplateHalos, turnplateHalos, true);
        // The new round's count starts from the plates that survived the restart, so labels and
        // levels continue from there.
        allTurnplateCount = turnplates.Count;
    }
    /// <summary>
    /// Takes a snapshot of src first, so this also works when dst and src are the same queue:
    /// clearing it and then enqueuing the snapshot backwards reverses it in place. For src [A,B,C],
    /// dst receives C, B, A.
    /// </summary>
    private void ReveserQueue(Queue<GameObject> dst, Queue<GameObject> src, bool clearSrc)
    {
        GameObject[] objects = src.ToArray();
        if (clearSrc)
        {
            while (src.Count > 0)
            {
                src.Dequeue();
            }
        }
        for (int i = objects.Length - 1; i >= 0; i--)
        {
            dst.Enqueue(objects[i]);
        }
    }
    public void OnBattleRetryClickedEvent(object sender, EventName name, IEvent e)
    {
        End();
    }

    private void Lost()
    {
        // Half time scale slows what is left of the animations; the WaitForSeconds in
        // _ShowFailedUI uses scaled time, so its 0.3 s wait lasts about 0.6 s in real time.
        Time.timeScale = 0.5f;
        Debug.Log("lost");
        GameObject canvas = GameObject.Find("Canvas").gameObject;
        if (canvas)
        {
            canvas.transform.Find("FrontSight").gameObject.SetActive(false);
        }


        // BATTLE_LOST makes BattleCamera play its exit animation and spawn the impact effect.
        state = BattleState.Lost;
        EventManager.defaultInstance.Send(this, EventName.BATTLE_LOST, null);
        Animator anim = GetComponent<Animator>();
        anim.Play("game_anim");

        AudioClip clip = Resources.Load("Music/die") as AudioClip;
        AudioSource.PlayClipAtPoint(clip, transform.localPosition);

        if (cs.turnplateTextEnable)
        {
            // Surviving texts only get their exit animation here; End destroys them later.
            GameObject[] surviveTurnplateTexts = turnplateTexts.ToArray();
            for (int i = 0; i < surviveTurnplateTexts.Length; i++)
            {
                surviveTurnplateTexts[i].GetComponent<Animator>().SetBool("exit", true);

            }
        }


        StartCoroutine(_ShowFailedUI());
        moveSpeed = cs.DEFAULT_MOVE_SPEED;
    }

    private IEnumerator _ShowFailedUI()
    {
        // wait for animation of started
        yield return new WaitForSeconds(0.3f);
        UIManager.ShowUI(UIID.BattleFailedUI);
        // Stores the final score in the profile, which the failed UI reads for its score text.
        PlayerProfile.score = score;
    }


    /// <summary>
    /// Destroys every queued plate, text and halo of this round, then unregisters and destroys this
    /// component but not its GameObject, so a new Battle can be added to the same object.
    /// </summary>
    private void End()
    {
        GameObject[] surviveTurnplates = turnplates.ToArray();
        for (int i = 0; i < surviveTurnplates.Length; i++)
        {
            surviveTurnplates[i].tag = "normal";
            Destroy(surviveTurnplates[i]);
        }
        if (cs.turnplateTextEnable)
        {
            GameObject[] turnplateTexts = this.turnplateTexts.ToArray();
            for (int i = 0; i < turnplateTexts.Length; i++)
            {
                Destroy(turnplateTexts[i].gameObject);
            }
        }
        GameObject[] turnplateHalos = this.turnplateHalos.ToArray();
        for (int i = 0; i < turnplateHalos.Length; i++)
        {
            Destroy(turnplateHalos[i].gameObject);
        }

        EventManager.defaultInstance.RemoveObserversWithTarget(this);
        Destroy(this);
    }



    void Update()
    {
        float dt = Time.deltaTime;
        UpdateTurnplates(dt);
    }

    /// <summary>
    /// The battle pool is looked up every frame, and nothing moves until it exists; removal runs
    /// before refilling, so a dropped plate is replaced in the same frame.
    /// </summary>
    private void UpdateTurnplates(float dt)
    {

        pool = PoolManager.Pools["battle"];
        if (null == pool)
        {
            return;
        }

        MoveAndRemoveTurnplates();
        SupplementTurnplates();
    }
    /// <summary>
    /// Handles at most one plate per frame: the front of the queue that the current state uses.
    /// </summary>
    private void MoveAndRemoveTurnplates()
    {
        GameObject[] surviveTurnplates = turnplates.ToArray();
        var camera = Camera.main;
        float camera_z = camera.transform.position.z;
        if (state == BattleState.Playing && turnplates.Count > 0)
        {
            // ToArray returns queue order, so index 0 is the next plate to be dequeued.
            GameObject turnplate = surviveTurnplates[0];
            bool needDestroy = false;
            // A plate within 2 units of the camera is judged once; the passed tag stops the check
            // from running again on later frames.
            if (turnplate.transform.position.z < camera_z + 2 && !turnplate.tag.Equals("passed"))
            {

               
                turnplate.tag = "passed";
                Turnplate turnplateComponent = turnplate.GetComponent<Turnplate>();
                GameObject go = GetCollisionGameObject();
              
                bool isMyCollision = turnplateComponent.IsMyCollision(go);

                // The player survives when IsMyCollision rejects the object hit by the center ray,
                // when rush is active, or when a shield is left.
                if (!isMyCollision || cs.isRushing || cs.shieldCount > 0)
                {
                    // Disabled plates, the ones made while relaxing, give no score, no speed-up
                    // and no sound.
                    if (turnplateComponent.enable)
                    {
                        score += cs.globleScoreRate;
                        EventManager.defaultInstance.Send(this, EventName.SCORE_CHANGED, new ScroeChangedEvent(score, scoreCount));

                        // Speed grows by one delta per plate while its magnitude is below the
                        // maximum, so it can end up one delta past it.
                        if (Mathf.Abs(moveSpeed) < Mathf.Abs(cs.MOVE_SPEED_MAX))
                        {
                            moveSpeed += cs.MOVE_SPEED_DELTA;
                        }

                        // A center ray that hits the plate's item counts as collecting that item.
                        if (null != go && go == turnplateComponent.itemGameObject)
                        {
                            turnplateComponent.ItemCollided();
                        }
                    }

                    // Rush takes priority over the shield: a shield is spent only on a real hit
                    // without rush.
                    if (isMyCollision && !cs.isRushing && cs.shieldCount > 0)
                    {
                        cs.shieldCount--;
                    }
                    if (isMyCollision && cs.isRushing)
                    {
                        // The rush shatter effect is returned to the pool by _DespawnFx after 3
                        // seconds.
                        var fxTransform = PoolManager.Pools["battle"].Spawn("impact_fx");
                        fxTransform.GetComponent<Animator>().Play("fragmentation_rush");
                        fxTransform.position = Camera.main.transform.position + new Vector3(0, 0,cs.FX_RUSH_OFFSET_Z);
                        StartCoroutine(_DespawnFx(fxTransform));
                    }
                    if (turnplateComponent.enable)
                    {
                        // Picks one of the numbered hit clips at random.
                        int n = cs.random.Next(1, 4);
                        AudioClip clip = Resources.Load("Music/" + n) as AudioClip;
                        AudioSource.PlayClipAtPoint(clip, transform.localPosition);
                    }
                }
                else
                {
                    // A losing plate still adds its score before Lost runs.
                    score += cs.globleScoreRate;
                    needDestroy = true;
                    Lost();
                }
            }
            // && binds tighter than ||, so a plate is dropped once it is behind the camera while
            // Playing, or right away after a loss, when the state is already Lost.
            if (turnplate.transform.position.z < camera_z && state == BattleState.Playing || needDestroy)
            {
                GameObject droppedTurnplate = turnplates.Dequeue();
                droppedTurnplate.tag = "normal";
                Destroy(droppedTurnplate);
                if (cs.turnplateTextEnable)
                {
                    Destroy(turnplateTexts.Dequeue());
                }
                Destroy(turnplateHalos.Dequeue());
            }
        }
        else if (state == BattleState.Restart && restartTurnplates.Count > 0)
        {
            // During a restart, the front restart plate is destroyed with its text and halo once
            // its z exceeds the camera's by more than TURNPLATE_COUNT spacings, which lets
            // SupplementTurnplates build another.
            GameObject turnplate = restartTurnplates.ToArray()[0];
            if (turnplate.transform.position.z - camera_z > cs.TURNPLATE_DELTA_Z * cs.TURNPLATE_COUNT)
            {
                GameObject droppedTurnplate = restartTurnplates.Dequeue();
                Destroy(droppedTurnplate);
                if (cs.turnplateTextEnable)
                {
                    Destroy(turnplateTexts.Dequeue());
                }
                Destroy(turnplateHalos.Dequeue());
            }
        }
    }

    /// <summary>
    /// Returns a pooled effect after 3 seconds of scaled time.
    /// </summary>
    private IEnumerator _DespawnFx(Transform fxTranfrom)
    {
        yield return new WaitForSeconds(3f);
        PoolManager.Pools["battle"].Despawn(fxTranfrom);
    }

    /// <summary>
    /// Keeps TURNPLATE_COUNT plates queued. In Ready and Playing, new plates extend forward from
    /// the last one; in Restart, they extend the other way from the last restart plate.
    /// </summary>
    private void SupplementTurnplates()
    {
        if (state == BattleState.Ready || state == BattleState.Playing)
        {
            // With TURNPLATE_COUNT 10 and 7 plates queued, 3 are created, at the last plate's z
            // plus 1, 2 and 3 spacings.
            int createCount = cs.TURNPLATE_COUNT - turnplates.Count;
            if (createCount > 0)
            {
                float z = 0;
                if (turnplates.Count > 0)
                {
                    z = turnplates.ToArray()[turnplates.Count - 1].transform.position.z + cs.TURNPLATE_DELTA_Z;
                }
                else
                {
                    // An empty queue starts TURNPLATE_START_Z away from the camera.
                    z = Camera.main.transform.position.z + cs.TURNPLATE_START_Z;
                }
                for (int i = 0; i < createCount; i++)
                {
                    GameObject turnplate;
                    if (turnplates.Count == 0)
                    {
                        // Only an empty queue gets a first-plate type, which is the tutorial plate
                        // when one is needed.
                        turnplate = CreateFirstTurnplate();
                    }
                    else
                    {
                        turnplate = CreateRandomTurnplate();
                    }
                    turnplates.Enqueue(turnplate);
                    // Relaxing plates are moved off the track to x and y of 100, disabled, and
                    // left out of the count.
                    if (!cs.isRelaxing)
                    {
                        turnplate.transform.position = new Vector3(0, 0, z + i * cs.TURNPLATE_DELTA_Z);
                    }
                    else
                    {
                        turnplate.transform.position = new Vector3(100, 100, z + i * cs.TURNPLATE_DELTA_Z);
                    }
                    turnplate.GetComponent<Turnplate>().enable = !cs.isRelaxing;

                    if (cs.turnplateTextEnable)
                    {
                        UnityEngine.Object pf = Resources.Load("Turnplate/turnplateText");

                        GameObject turnplateText = Instantiate(pf) as GameObject;
                        turnplateText.GetComponent<TurnplateText>().text = string.Format("{0}", allTurnplateCount);
                        turnplateTexts.Enqueue(turnplateText);
                        // The text shows the plate's number; plate 0 and relaxing plates have
                        // their text moved out of sight.
                        if (allTurnplateCount > 0 && !cs.isRelaxing)
                        {
                            turnplateText.transform.position = new Vector3(0, 0, z + i * cs.TURNPLATE_DELTA_Z);
                        }
                        else
                        {
                            turnplateText.transform.position = new Vector3(100, 100, 0);
                        }
                    }

                    UnityEngine.Object haloPrefab = Resources.Load("Turnplate/turnplateHalo");
                    GameObject turnplateHalo = Instantiate(haloPrefab) as GameObject;
                    turnplateHalos.Enqueue(turnplateHalo);
                    // The halo sits HALO_DELTA past its plate; the very first plate's halo is
                    // moved out of sight.
                    if (allTurnplateCount > 0)
                    {
                        turnplateHalo.transform.position = new Vector3(0, 0, z + i * cs.TURNPLATE_DELTA_Z + cs.HALO_DELTA);
                    }
                    else
                    {
                        turnplateHalo.transform.position = new Vector3(100, 100, 0);
                    }
                    if (!cs.isRelaxing)
                    {
                        allTurnplateCount++;
                    }

                }
            }
        }
        else if (state == BattleState.Restart)
        {
            // Restart fills restartTurnplates up to TURNPLATE_COUNT, placing each new plate one
            // spacing back from the previous one (z minus TURNPLATE_DELTA_Z).
            int createCount = cs.TURNPLATE_COUNT - restartTurnplates.Count;

            if (createCount > 0)
            {
                float z = 0;
                if (restartTurnplates.Count > 0)
                {
                    z = restartTurnplates.ToArray()[restartTurnplates.Count - 1].transform.position.z - cs.TURNPLATE_DELTA_Z;
                }
                else
                {
                    z = Camera.main.transform.position.z + cs.TURNPLATE_START_Z;
                }

                for (int i = 0; i < createCount; i++)
                {
                    GameObject turnplate;

                    // The plate created when RESTART_TURNPLATE_COUNT - 1 restart plates already
                    // exist is a first-plate type with its text and halo hidden. With
                    // RESTART_TURNPLATE_COUNT 10, the labels count 9, 8, … down to 0 on that
                    // plate.
                    bool needShorcut = allRestartTurnplateCount == cs.RESTART_TURNPLATE_COUNT - 1;
                    if (needShorcut)
                    {
                        turnplate = CreateFirstTurnplate();
                    }
                    else
                    {
                        turnplate = CreateRandomTurnplate();
                    }

                    restartTurnplates.Enqueue(turnplate);
                    turnplate.transform.position = new Vector3(0, 0, z - i * cs.TURNPLATE_DELTA_Z);

                    GameObject text = null;
                    if (cs.turnplateTextEnable)
                    {
                        UnityEngine.Object pf = Resources.Load("Turnplate/turnplateText");

                        text = Instantiate(pf) as GameObject;
                        text.GetComponent<TurnplateText>().text =
                            string.Format("{0}", cs.RESTART_TURNPLATE_COUNT - allRestartTurnplateCount - 1);
                        text.transform.position = new Vector3(0, 0, z - i * cs.TURNPLATE_DELTA_Z);
                        // Restart texts and halos go into the normal queues, so the reversal when
                        // the camera finishes keeps them matched to the plates.
                        turnplateTexts.Enqueue(text);
                    }
                    UnityEngine.Object haloPrefab = Resources.Load("Turnplate/turnplateHalo");
                    GameObject halo = Instantiate(haloPrefab) as GameObject;
                    turnplateHalos.Enqueue(halo);
                    if (!needShorcut)
                    {
                        halo.transform.position = new Vector3(0, 0, z - i * cs.TURNPLATE_DELTA_Z + cs.HALO_DELTA);
                        if (cs.turnplateTextEnable)
                        {
                            text.transform.position = new Vector3(0, 0, z - i * cs.TURNPLATE_DELTA_Z);
                        }
                    }
                    else
                    {
                        halo.transform.position = new Vector3(100, 100, 0);
                        if (cs.turnplateTextEnable)
                        {
                            text.transform.position = new Vector3(100, 100, 0);
                        }
                    }

                    allRestartTurnplateCount++;
                }
            }

        }
    }

    private GameObject CreateRandomTurnplate()
    {
        // The stage level is the plate count, with a minimum of 1, so level 0 is left to
        // CreateFirstTurnplate.
        string[] names = StageConfig.GetTurnplates(Mathf.Max(1, allTurnplateCount));
        string turnplateName = names[cs.random.Next(0, names.Length)];
        UnityEngine.Object prefab = Resources.Load("Turnplate/" + turnplateName);
        return Instantiate(prefab) as GameObject;
    }

    /// <summary>
    /// Players who need the tutorial get the help plate first; everyone else gets a random level-0
    /// plate.
    /// </summary>
    private GameObject CreateFirstTurnplate()
    {
        string turnplateName;
        if (PlayerProfile.needTutorial)
        {
            turnplateName = "Turnplate_help";
        }
        else
        {
            string[] names = StageConfig.GetTurnplates(0);
            turnplateName = names[cs.random.Next(0, names.Length)];
        }
        UnityEngine.Object prefab = Resources.Load("Turnplate/" + turnplateName);
        return Instantiate(prefab) as GameObject;
    }

    /// <summary>
    /// Casts a ray from the main camera through the center of the screen and returns the GameObject
    /// of the first collider it hits, or null when nothing is hit; a debug line is drawn to the hit
    /// point.
    /// </summary>
    public GameObject GetCollisionGameObject()
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            Debug.DrawLine(ray.origin, hitInfo.point);
            return hitInfo.collider.gameObject;
        }
        return null;
    }

}
