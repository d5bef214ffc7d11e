/*
 * Moves the gold enemy forward like the others, but it falls to its first hit from anything tagged
 * White or Black. That hit plays the shared ok sound and spawns the destroy effect and a gold
 * coin. It then destroys the object held in oya and adds 3 to the director's gold count.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class EnemyGoldControll : UnityEngine.MonoBehaviour
{
    
    public UnityEngine.GameObject oya;
    
    public float walkSpeed;
    
    public float life;
    
    public UnityEngine.GameObject effDestroy;
    
    public UnityEngine.GameObject coin02;
    
    public UnityEngine.GameObject seOk;
    
    private GameDirector director;
    
    private bool moveFlug;
    
    private float walkSpeedP;
    
    public EnemyGoldControll() {
        this.walkSpeed = 0.75f;
        this.life = 1;
        this.moveFlug = true;
        this.walkSpeedP = this.walkSpeed;
    }
    
    
    public virtual void Start()
    {
        UnityEngine.GameObject obj = UnityEngine.GameObject.FindGameObjectWithTag("GameController");
        this.director = obj.GetComponent("GameDirector") as GameDirector;
        this.seOk = UnityEngine.GameObject.Find("se_ok");
        // Only walkSpeed takes the director's per-character speed, and nothing in this class
        // changes it or moveFlug afterwards, so it walks at that speed until destroyed.
        this.walkSpeed = this.director.enemySpeed;
    }
    
    
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        // Player and Finish tags fall through untouched, so this enemy never starts GameOver.
        if ((other.gameObject.tag == "White") || (other.gameObject.tag == "Black"))
        {
            this.seOk.audio.Play();
            UnityEngine.Object.Instantiate(this.effDestroy, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
            UnityEngine.Object.Instantiate(this.coin02, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
            UnityEngine.Object.Destroy(this.oya);
            this.director.plusScore(2, 3);
        }
    }
    
    
    public virtual void FixedUpdate()
    {
        if (this.moveFlug)
        {
            this.gameObject.transform.Translate(0, 0, this.walkSpeed * UnityEngine.Time.deltaTime);
        }
    }
    
    
    public virtual void Main()
    {
    }
}
