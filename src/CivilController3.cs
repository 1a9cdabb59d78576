/*
 * Chases Target once it lies within a set distance band, stops within AttackedDistacne, and on a
 * four-second countdown takes 20 hit points from the FPSPlayer singleton, calling GameManager's
 * levelfail once those fall below zero. Each frame's steps read and write the shared flags
 * MoveTowords, i and j in order, so later steps can override earlier ones; dieeee freezes the
 * logic through kl and destroys the object ten seconds later.
 */
using UnityEngine;

public class CivilController3 : MonoBehaviour
{
    public static CivilController3 inst;
    private bool MoveTowords;
    public float MinDistance=40f;
    public float MaxDistance=50f;
    public float AttackedDistacne=5f;
    public float speed;
    public float CounterDistance;
    public Transform Target;
    public GameObject chick;
    public float Second = 4f;
  
    public Animator anim;
    public int i;
    public int j;
    public int kl;
    public float FadeInSecond = 1f;
    public GameObject fire;
    public GameObject mislee;
    public GameObject cam;
    public GameObject heli;
    public GameObject cf;
    private void Awake()
    {
        if (inst == null)
        {
            inst = this;
        }
    }
    void Start()
    {
        // Sets global time back to normal speed whenever this object starts.
        Time.timeScale = 1f;
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(kl != 1)
        {
            CounterDistance = Vector3.Distance(transform.position, Target.position);
            if (MinDistance < CounterDistance && CounterDistance < MaxDistance)
            {
                MoveTowords = true;
            }
            else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("attack"))
            {
                // Idle is skipped while the attack animation plays, so an attack that is playing
                // is not cut off.
                anim.Play("idle");
            }
            if (MoveTowords && i != 1)
            {
                transform.position = Vector3.MoveTowards(transform.position, Target.position, Time.deltaTime * speed);
                transform.LookAt(Target.position);
                anim.Play("walk");
                j = 1;
            }
            if (AttackedDistacne > CounterDistance)
            {
                MoveTowords = false;
                i = 1;
                // Because Second is reset to 4 after each hit below, this gives one hit per four
                // seconds spent inside range. The countdown pauses, rather than resets, when
                // Target leaves range.
                Second = Second - Time.deltaTime;
                if (Second <= 0)
                {
                    FPSPlayer.instance.hitPoints = FPSPlayer.instance.hitPoints - 20f;
                    FPSPlayer.instance.painFadeObj.SetActive(true);
                    Invoke("hideThatFunction", 0.5f);
                    anim.Play("attack");
                    Second = 4f;
                }
                if (FPSPlayer.instance.hitPoints < 0)
                {
                    GameManager.Instance.levelfail();
                }
            }
            if (AttackedDistacne < CounterDistance && j != 0)
            {
                MoveTowords = true;
                i = 0;
            }
        }
    }
    void hideThatFunction()
    {
        FPSPlayer.instance.painFadeObj.SetActive(false);
    }

    public void dieeee()
    {
        kl = 1;
        anim.Play("die");
        Debug.Log("functionplyyy");
        // Update ignores everything once kl is 1, so the die animation is not replaced by idle or
        // walk.
        Invoke("removeobject", 10f);
    }

    void removeobject()
    {
        Destroy(this.gameObject);
    
    }
}
