/*
 * Moves one black or white enemy forward and handles what it touches. Hitting an object with its
 * own tag makes it bigger and slower. Touching the Player starts the director's GameOver, and
 * objects tagged Finish are ignored. Any other tag costs it one life, and at zero it drops a
 * random coin, scores it and destroys the object in oya. After each hit, scaleChange stops the
 * enemy for 0.25 s and then sets its new size and speed from life.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class EnemyControll : UnityEngine.MonoBehaviour
{
    
    public UnityEngine.GameObject oya;
    
    public float walkSpeed;
    
    public float life;
    
    public UnityEngine.GameObject effDestroy;
    
    public UnityEngine.GameObject effMiss;
    
    public UnityEngine.GameObject coin00;
    
    public UnityEngine.GameObject coin01;
    
    public UnityEngine.GameObject coin02;
    
    public UnityEngine.GameObject seOk;
    
    public UnityEngine.GameObject seNg;
    
    private GameDirector director;
    
    /// <summary>
    /// Cleared by each scoring hit and set again by scaleChange, so FixedUpdate holds the enemy
    /// still for the 0.25 s wait.
    /// </summary>
    private bool moveFlug;
    
    private float walkSpeedP;
    
    public EnemyControll() {
        this.walkSpeed = 0.75f;
        this.life = 1;
        this.moveFlug = true;
        // Start copies the director's speed here too, so growth divides the selected speed.
        this.walkSpeedP = this.walkSpeed;
    }
    
    
    public virtual void Start()
    {
        UnityEngine.GameObject obj = UnityEngine.GameObject.FindGameObjectWithTag("GameController");
        this.director = obj.GetComponent("GameDirector") as GameDirector;
        // The per-character speed chosen in GameDirector.Start replaces the field default, so
        // enemies spawned by the director share one base speed.
        this.walkSpeed = this.director.enemySpeed;
        this.walkSpeedP = this.walkSpeed;
        this.seOk = UnityEngine.GameObject.Find("se_ok");
        this.seNg = UnityEngine.GameObject.Find("se_ng");
    }
    
    
    public virtual void Update()
    {
    }
    
    
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        // The sword's tag flips between White and Black on each press, so a sword of the enemy's
        // own colour feeds it instead of cutting it.
        if (other.gameObject.tag == this.gameObject.tag)
        {
            this.seNg.audio.Play();
            UnityEngine.Object.Instantiate(this.effMiss, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
            // Life rises by whole steps from 1, which keeps the exact zero test below reachable.
            this.life += 1;
            this.moveFlug = false;
            this.StartCoroutine_Auto(this.scaleChange());
        }
        else if (other.gameObject.tag == "Player")
        {
            // The coroutine runs on the director, so it keeps going when this enemy is destroyed;
            // the director's flag lets only the first call act.
            this.director.StartCoroutine_Auto(this.director.GameOver());
        }
        else if (other.gameObject.tag == "Finish")
        {
            return;
        }
        else
        {
            this.seOk.audio.Play();
            UnityEngine.Object.Instantiate(this.effDestroy, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
            this.life -= 1;
            this.moveFlug = false;
            this.StartCoroutine_Auto(this.scaleChange());
            if (this.life == 0)
            {
                // Integer Random.Range(0, 3) gives 0, 1 or 2, so each test passes one time in
                // three: gold 1/9, silver 2/9, bronze 6/9, each adding 1 to its count.
                if (1 > UnityEngine.Random.Range(0, 3))
                {
                    if (1 > UnityEngine.Random.Range(0, 3))
                    {
                        UnityEngine.Object.Instantiate(this.coin02, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
                        this.director.plusScore(2, 1);
                    }
                    else
                    {
                        UnityEngine.Object.Instantiate(this.coin01, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
                        this.director.plusScore(1, 1);
                    }
                }
                else
                {
                    UnityEngine.Object.Instantiate(this.coin00, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
                    this.director.plusScore(0, 1);
                }
                UnityEngine.Object.Destroy(this.oya);
            }
        }
    }
    
    
    public virtual IEnumerator scaleChange()
    {
        yield return new UnityEngine.WaitForSeconds(0.25f);
        // Example: life 3 gives scale 1 + 0.25 * 2 = 1.5, and life 1 gives the normal scale 1.
        float newScale = 1 + 0.25f * (this.life - 1);
        this.gameObject.transform.localScale = new UnityEngine.Vector3(newScale, newScale, newScale);
        // Speed falls inversely with life, e.g. base speed 0.75 at life 3 gives 0.25 units per
        // second.
        this.walkSpeed = this.walkSpeedP / this.life;
        this.moveFlug = true;
    }
    
    
    public virtual void FixedUpdate()
    {
        if (this.moveFlug)
        {
            // Translate with no space argument moves along the object's own forward axis, which
            // follows the spawn rotation the director set.
            this.gameObject.transform.Translate(0, 0, this.walkSpeed * UnityEngine.Time.deltaTime);
        }
    }
    
    
    public virtual void Main()
    {
    }
}
