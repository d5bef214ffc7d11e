/*
 * Keeps a life count for an enemy and resizes it on trigger hits. A hit from its own tag raises
 * life, and any other tag except Player lowers it. Touching the Player destroys the player object
 * and the GameDirector component. The scale matches life a quarter second after each hit, and at
 * life 0 the object in oya is destroyed.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class EnemyHit : UnityEngine.MonoBehaviour
{
    
    public UnityEngine.GameObject oya;
    
    public float life;
    
    private GameDirector director;
    
    public EnemyHit() {
        this.life = 1;
    }
    
    
    public virtual void Start()
    {
        UnityEngine.GameObject obj = UnityEngine.GameObject.FindGameObjectWithTag("GameController");
        this.director = obj.GetComponent("GameDirector") as GameDirector;
    }
    
    
    public virtual void Update()
    {
    }
    
    
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.gameObject.tag == this.gameObject.tag)
        {
            this.life += 1;
            this.StartCoroutine_Auto(this.scaleChange(this.life));
        }
        else if (other.gameObject.tag == "Player")
        {
            UnityEngine.Object.Destroy(other.gameObject);
            // Destroying a component removes only the GameDirector script, leaving its game object
            // in the scene.
            UnityEngine.Object.Destroy(this.director);
        }
        else
        {
            this.life -= 1;
            this.StartCoroutine_Auto(this.scaleChange(this.life));
            if (this.life == 0)
            {
                UnityEngine.Object.Destroy(this.oya);
            }
        }
    }
    
    
    public virtual IEnumerator scaleChange(float newScale)
    {
        yield return new UnityEngine.WaitForSeconds(0.25f);
        // The scale is read from life when the wait ends, so two hits within 0.25 s both apply the
        // latest value; life 3 gives scale 3.
        this.gameObject.transform.localScale = new UnityEngine.Vector3(this.life, this.life, this.life);
    }
    
    
    public virtual void Main()
    {
    }
}
