using UnityEngine;

public class CivilController : MonoBehaviour
{
    public static CivilController inst;

    private bool MoveTowords;

    public float speed; // Enemy's Speed Which is To chasePlayer
    public float CounterDistance; // Distance Between Player and Enemy.
    public float MinDistance = 40; // Minimum Distacne of Enemy which he starts to chase Player. 
    public float MaxDistance = 50; // Maximum Distance of Enemy within which he starts to chase Player.
    public float AttackedDistacne = 5.0f; // How Much are Far Enemy and Player to start attack the Player.
    public Transform Target; // Distacne Between Player and Enemy is Measured By Target.

    public float Second = 4.0f;
    public float FadeInSecond = 1.0f;

    public GameObject chick;
    public Animator anim;

    public int i;
    public int j;
    public int kl;

    public GameObject attck;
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
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;

        anim = GetComponent<Animator>();


    }

    // Update is called once per frame
    void Update()
    {
        // kl is set to 1 by dieeee, which freezes all chasing and attacking so the death animation
        // is not overridden.
        if (kl != 1)
        {
            CounterDistance = Vector3.Distance(transform.position, Target.position);

            if ((MinDistance < CounterDistance) && (CounterDistance < MaxDistance))
            {
                MoveTowords = true; //If Player and Enemy Distacne is Greater than MinDistcane and Less than MaxDistacne Start Chasing  
            }
            else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("attack"))
            {
                anim.Play("idle");
            }

            // i is set to 1 while the player is in attack range, which stops walking even if
            // MoveTowords was left true.
            if (MoveTowords && i != 1)
            {
                transform.position = Vector3.MoveTowards(transform.position, Target.position, (Time.deltaTime) * speed);  // Enemy Movement is Here.
                transform.LookAt(Target.position);
                anim.Play("walk");
                j = 1;
            }
            if (AttackedDistacne > CounterDistance)  // If Distance Between Player And Enemy is Less Than AttackedDistance it Attacks the Player and Deal Damage
            {
                MoveTowords = false;
                i = 1;
                // Second counts down only while the player is inside AttackedDistacne, and each
                // strike refills it to 4, so a strike lands after 4 seconds of contact and then every 4
                // seconds (about 240 frames at 60 fps).
                Second = Second - Time.deltaTime;
                if (Second <= 0)
                {
                    FPSPlayer.instance.hitPoints = FPSPlayer.instance.hitPoints - 20;
                    FPSPlayer.instance.painFadeObj.SetActive(true);
                    // The overlay stays up 0.5 seconds; the method is looked up by name, so
                    // renaming hideThatFunction breaks it.
                    Invoke("hideThatFunction", 0.5f);
                    anim.Play("attack");
                    attck.SetActive(true);
                    Second = 4.0f;
                }
                if (FPSPlayer.instance.hitPoints < 0)
                {
                    GameManager.Instance.levelfail();
                }
            }
            else if (AttackedDistacne < CounterDistance && j != 0)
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
        // The corpse stays for 10 seconds before removal.
        Invoke("removeobject", 10);
    }

    void removeobject()
    {
        Destroy(gameObject);
    }

}
