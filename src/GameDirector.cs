/*
 * Runs one round of play. It sets fog, creates the saved character and takes that character's
 * sword and enemy speeds. It spawns rings of enemies on a shrinking timer and reads input. Each
 * press flips the sword between White and Black, and holding it speeds up the player's rotation
 * within the chosen limits. Enemies call plusScore and start GameOver, which ends play and,
 * through EscapeStart, shows the result UI and saves the coin total.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class GameDirector : UnityEngine.MonoBehaviour
{
    
    public UnityEngine.GameObject sword;
    
    public UnityEngine.GameObject player;
    
    public UnityEngine.GameObject playerA;
    
    public UnityEngine.GameObject playerB;
    
    public UnityEngine.GameObject playerC;
    
    public UnityEngine.GameObject playerModel;
    
    public UnityEngine.GameObject playerDie;
    
    /// <summary>
    /// Each fixed step adds this to rotSpeed while held or takes it away when released; at 1 per
    /// step, going from 50 to 75 takes 25 steps.
    /// </summary>
    public float swordSpeedPlus;
    
    public float swordSpeedMax;
    
    public float swordSpeedMin;
    
    /// <summary>
    /// Read by every enemy in its Start, so it has to hold the character's value before the first
    /// wave; Start sets it before any FixedUpdate spawns.
    /// </summary>
    public float enemySpeed;
    
    public UnityEngine.GameObject enemyBlack;
    
    public UnityEngine.GameObject enemyWhite;
    
    public UnityEngine.GameObject enemyGold;
    
    public UnityEngine.GameObject goObj;
    
    public UnityEngine.GameObject escapeObj;
    
    public UnityEngine.GameObject bombObj;
    
    public UnityEngine.Material whiteMat;
    
    public UnityEngine.Material blackMat;
    
    /// <summary>
    /// Seconds between waves, lowered by spawnTimePlus after each wave: 10, 9.9, 9.8 and so on,
    /// held at spawnTimeMin of 2 after about 80 waves.
    /// </summary>
    public float spawnTime;
    
    public float spawnTimePlus;
    
    public float spawnTimeMin;
    
    /// <summary>
    /// scoreDou, scoreGin and scoreKin count coins by kind 0, 1 and 2, and EscapeStart saves their
    /// sum.
    /// </summary>
    public int scoreDou;
    
    public int scoreGin;
    
    public int scoreKin;
    
    public UnityEngine.GameObject effDestroy;
    
    public UnityEngine.GameObject effThunderWhite;
    
    public UnityEngine.GameObject effThunderBlack;
    
    public UnityEngine.GameObject resultUI;
    
    public UnityEngine.Color fogColor;
    
    public float fogStart;
    
    public float fogEnd;
    
    private bool touchFlug;
    
    private float nowTime;
    
    private float nowSpeed;
    
    private PlayerControll swordControll;
    
    /// <summary>
    /// Size of the next wave; the first wave has 1 enemy and each wave after has one more.
    /// </summary>
    private int enemyNum;
    
    /// <summary>
    /// Running spawn number, shared across waves; spawns 20, 40, 60 and so on are gold, wherever
    /// they fall in a wave.
    /// </summary>
    private int enemyCount;
    
    /// <summary>
    /// The three arrays are indexed by charaNow 0 to 2; each maximum is 1.5 times its minimum (50
    /// to 75, 75 to 112.5, 100 to 150).
    /// </summary>
    private UnityScript.Lang.Array swordSpeedMinArray;
    
    private UnityScript.Lang.Array swordSpeedMaxArray;
    
    private UnityScript.Lang.Array enemySpeedArray;
    
    /// <summary>
    /// GameOver is started by every enemy that touches the Player, so this flag lets its body run
    /// only once.
    /// </summary>
    private bool gameOverFlug;
    
    public GameDirector() {
        this.swordSpeedPlus = 1;
        this.swordSpeedMax = 75f;
        this.swordSpeedMin = 50f;
        this.spawnTime = 10;
        this.spawnTimePlus = 0.1f;
        this.spawnTimeMin = 2f;
        this.nowSpeed = 1;
        this.enemyNum = 1;
        this.enemyCount = 1;
        this.swordSpeedMinArray = new UnityScript.Lang.Array(new object[] {
                    50,
                    75,
                    100});
        this.swordSpeedMaxArray = new UnityScript.Lang.Array(new object[] {
                    75,
                    112.5f,
                    150});
        this.enemySpeedArray = new UnityScript.Lang.Array(new object[] {
                    0.75f,
                    1.125f,
                    1.5f});
    }
    
    
    /// <summary>
    /// Running in Awake applies the fog before any Start in the scene.
    /// </summary>
    public virtual void Awake()
    {
        UnityEngine.RenderSettings.fog = true;
        UnityEngine.RenderSettings.fogColor = this.fogColor;
        UnityEngine.RenderSettings.fogStartDistance = this.fogStart;
        UnityEngine.RenderSettings.fogEndDistance = this.fogEnd;
    }
    
    
    public virtual void Start()
    {
        UnityEngine.Application.targetFrameRate = 60;
        // GetInt returns 0 for a missing key, so bombObj stays visible until Bomb has saved 1.
        if (1 == UnityEngine.PlayerPrefs.GetInt("bomb"))
        {
            this.bombObj.active = false;
        }
        // Backdating nowTime by one spawnTime makes the first wave spawn on the first fixed step.
        this.nowTime = UnityEngine.Time.fixedTime - this.spawnTime;
        // A missing key gives 0, which selects playerA and the first entry of each speed array.
        int charaNow = UnityEngine.PlayerPrefs.GetInt("charaNow");
        if (charaNow == 0)
        {
            this.player = UnityEngine.Object.Instantiate(this.playerA, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
        }
        else if (1 == charaNow)
        {
            this.player = UnityEngine.Object.Instantiate(this.playerB, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
        }
        else if (2 == charaNow)
        {
            this.player = UnityEngine.Object.Instantiate(this.playerC, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
        }
        this.swordControll = this.player.GetComponent("PlayerControll") as PlayerControll;
        // Both are looked up by name across the scene, so the spawned character has to contain
        // active objects named player and sword.
        this.playerModel = UnityEngine.GameObject.Find("player");
        this.sword = UnityEngine.GameObject.Find("sword");
        // Example: charaNow 1 lets the sword turn between 75 and 112.5, and enemies walk at 1.125.
        this.swordSpeedMax = RuntimeServices.UnboxSingle(this.swordSpeedMaxArray[charaNow]);
        this.swordSpeedMin = RuntimeServices.UnboxSingle(this.swordSpeedMinArray[charaNow]);
        this.enemySpeed = RuntimeServices.UnboxSingle(this.enemySpeedArray[charaNow]);
        this.playerModel.animation.CrossFadeQueued("player_game", 3f, UnityEngine.QueueMode.PlayNow);
        this.StartCoroutine_Auto(this.GoStart());
    }
    
    
    public virtual void Update()
    {
        // A press flips the colour once, and touchFlug then keeps the speed ramping until release.
        if (UnityEngine.Input.GetMouseButtonDown(0))
        {
            this.touchFlug = true;
            this.ChangeSword();
        }
        if (UnityEngine.Input.GetMouseButtonUp(0))
        {
            this.touchFlug = false;
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape))
        {
            UnityEngine.Application.Quit();
        }
    }
    
    
    public virtual void FixedUpdate()
    {
        if (UnityEngine.Time.fixedTime > this.nowTime + this.spawnTime)
        {
            // Integer Random.Range(0, 360) gives whole degrees 0 to 359 for the first enemy of the
            // wave.
            float angle = UnityEngine.Random.Range(0, 360);
            for (int i = 0; i < this.enemyNum; ++i)
            {
                UnityEngine.GameObject item;
                if (0 == this.enemyCount % 20)
                {
                    item = UnityEngine.Object.Instantiate(this.enemyGold, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
                    item.transform.Rotate(0, angle, 0);
                }
                else if (UnityEngine.Random.Range(0, 10) > 5)
                {
                    item = UnityEngine.Object.Instantiate(this.enemyBlack, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
                    item.transform.Rotate(0, angle, 0);
                }
                else
                {
                    item = UnityEngine.Object.Instantiate(this.enemyWhite, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
                    item.transform.Rotate(0, angle, 0);
                }
                // Spreads the ring evenly: 4 enemies sit 90 degrees apart. 360 / enemyNum is
                // integer division, so 7 enemies step by 51 degrees, not 51.43.
                angle += 360 / this.enemyNum;
                this.enemyCount++;
            }
            this.enemyNum++;
            this.nowTime = UnityEngine.Time.fixedTime;
            this.spawnTime -= this.spawnTimePlus;
            if (this.spawnTime < this.spawnTimeMin)
            {
                this.spawnTime = this.spawnTimeMin;
            }
        }
        // rotSpeed starts at 1, so the first release-side step lifts it straight to swordSpeedMin;
        // afterwards it ramps by swordSpeedPlus within the min and max.
        if (this.touchFlug)
        {
            this.swordControll.rotSpeed += this.swordSpeedPlus;
            if (this.swordControll.rotSpeed > this.swordSpeedMax)
            {
                this.swordControll.rotSpeed = this.swordSpeedMax;
            }
        }
        else
        {
            this.swordControll.rotSpeed -= this.swordSpeedPlus;
            if (this.swordControll.rotSpeed < this.swordSpeedMin)
            {
                this.swordControll.rotSpeed = this.swordSpeedMin;
            }
        }
    }
    
    
    /// <summary>
    /// Once GameOver sets the tag to Finish, neither branch matches and presses stop changing the
    /// sword.
    /// </summary>
    public virtual void ChangeSword()
    {
        if (this.sword.tag == "White")
        {
            this.sword.tag = "Black";
            this.sword.renderer.material = this.blackMat;
        }
        else if (this.sword.tag == "Black")
        {
            this.sword.tag = "White";
            this.sword.renderer.material = this.whiteMat;
        }
    }
    
    
    /// <summary>
    /// coinKind picks the coin count: 0 bronze, 1 silver, 2 gold; any other value adds nothing.
    /// </summary>
    public virtual void plusScore(int coinKind, int scorePlus)
    {
        if (coinKind == 0)
        {
            this.scoreDou += scorePlus;
        }
        if (1 == coinKind)
        {
            this.scoreGin += scorePlus;
        }
        if (2 == coinKind)
        {
            this.scoreKin += scorePlus;
        }
    }
    
    
    public virtual IEnumerator GameOver()
    {
        if (!this.gameOverFlug)
        {
            this.gameOverFlug = true;
            // Finish tags make EnemyControll ignore later contact with the sword and player.
            this.sword.tag = "Finish";
            this.player.tag = "Finish";
            // Stopping rotation and zeroing the Y turn, then enabling gravity, lets the sword drop
            // from a fixed facing.
            this.swordControll.rotOn = false;
            this.sword.rigidbody.useGravity = true;
            this.swordControll.ResetRot();
            this.playerModel.animation.Play("player_escape");
            this.playerModel.animation.CrossFadeQueued("playerEscMoveAnim", 1f, UnityEngine.QueueMode.PlayNow);
            UnityEngine.Object.Instantiate(this.playerDie);
            // EscapeStart waits a further 2.5 s, so the result UI appears 3.5 s after game over.
            yield return new UnityEngine.WaitForSeconds(1f);
            this.StartCoroutine_Auto(this.EscapeStart());
        }
    }
    
    
    public virtual IEnumerator GoBack()
    {
        yield return new UnityEngine.WaitForSeconds(0.1f);
        // Stores select under next before leaving, then loads the tutorial scene after 0.1 s.
        UnityEngine.PlayerPrefs.SetString("next", "select");
        UnityEngine.Application.LoadLevel("tutorial");
    }
    
    
    public virtual IEnumerator GoStart()
    {
        // Matches the 3 s that PlayerControll.StartRot waits before rotation begins.
        yield return new UnityEngine.WaitForSeconds(3f);
        this.goObj.active = true;
    }
    
    
    public virtual IEnumerator EscapeStart()
    {
        this.escapeObj.active = true;
        yield return new UnityEngine.WaitForSeconds(2.5f);
        UnityEngine.Object.Instantiate(this.resultUI);
        // The round's coins join the saved ones that the select screen shows and spends.
        UnityEngine.PlayerPrefs.SetInt("coin", UnityEngine.PlayerPrefs.GetInt("coin") + this.scoreDou + this.scoreGin + this.scoreKin);
    }
    
    
    public virtual void Bomb()
    {
        UnityEngine.PlayerPrefs.SetInt("bomb", 1);
        this.bombObj.active = false;
        // The sword carries one of these tags, so it is skipped by name; each enemy gets the
        // thunder effect of the opposite colour.
        UnityEngine.GameObject[] whites = UnityEngine.GameObject.FindGameObjectsWithTag("White");
        for (int j = 0; j < whites.Length; ++j)
        {
            if (whites[j].name != "sword")
            {
                UnityEngine.Object.Instantiate(this.effDestroy, whites[j].transform.position, UnityEngine.Quaternion.identity);
                UnityEngine.Object.Instantiate(this.effThunderBlack, whites[j].transform.position, UnityEngine.Quaternion.identity);
                UnityEngine.Object.Destroy(whites[j]);
            }
        }
        UnityEngine.GameObject[] blacks = UnityEngine.GameObject.FindGameObjectsWithTag("Black");
        for (int e = 0; e < blacks.Length; ++e)
        {
            if (blacks[e].name != "sword")
            {
                UnityEngine.Object.Instantiate(this.effDestroy, blacks[e].transform.position, UnityEngine.Quaternion.identity);
                UnityEngine.Object.Instantiate(this.effThunderWhite, blacks[e].transform.position, UnityEngine.Quaternion.identity);
                UnityEngine.Object.Destroy(blacks[e]);
            }
        }
    }
    
    
    public virtual void Main()
    {
    }
}
