using System.Collections;
using UnityEngine;

public class TestBall_Script : MonoBehaviour
{
    public GameObject[] Fixed_Nails;

    public GameObject[] Trophies;

    private bool pauseRotation;

    private bool twoDirection;

    private bool RandomDelay;

    private bool StopWheel;

    private float t;

    private float speed;

    /// <summary>
    /// SpeedChange flips the sign of this value when twoDirection is set. speed_is starts at 151,
    /// so the first flip gives +150, not -150.
    /// </summary>
    private float speedlimit = 150f;

    private float RPM = 151f;

    private float stop_Force = 3.5f;

    private float delay = 3f;

    private float speed_is = 151f;

    private float Curr_speed = 151f;

    private float Pre_Speed = -151f;

    private int Ball_Trophies;

    private Rigidbody2D rb;

    private WheelJoint2D wj;

    private JointMotor2D motor;

    private GP_Script Gp_Objects;

    private float temp_speed;

    private void Start()
    {
        Gp_Objects = GameObject.FindGameObjectWithTag("GameController").GetComponent<GP_Script>();
        // The level settings build on each other. Levels 2 and 3 turn on pausing only, level 4
        // adds direction flipping, and higher levels add a random delay. Level 1 or lower starts
        // no speed timer.
        if (Gp_Objects.current_Level == 2 || Gp_Objects.current_Level == 3)
        {
            pauseRotation = true;
            SpeedChange();
        }
        else if (Gp_Objects.current_Level == 4)
        {
            pauseRotation = true;
            twoDirection = true;
            SpeedChange();
        }
        else if (Gp_Objects.current_Level > 4)
        {
            pauseRotation = true;
            twoDirection = true;
            RandomDelay = true;
            SpeedChange();
        }
        ShowTrophiesAndFixedNails();
    }

    /// <summary>
    /// When twoDirection is set, this flips the target speed and stores the old current speed in
    /// Pre_Speed. It then starts one delayed timer. For example, the first call gives speed_is 150,
    /// Curr_speed 150 and Pre_Speed 151.
    /// </summary>
    private void SpeedChange()
    {
        if (twoDirection)
        {
            if (speed_is == speedlimit)
            {
                speed_is = -speedlimit;
            }
            else
            {
                speed_is = speedlimit;
            }
            temp_speed = Curr_speed;
            Curr_speed = speed_is;
            Pre_Speed = temp_speed;
        }
        StartCoroutine(speedtime());
    }

    private IEnumerator speedtime()
    {
        if (!StopWheel)
        {
            if (RandomDelay)
            {
                // This is the integer overload of Random.Range, so the delay is a whole number of
                // seconds from 1 to 5.
                delay = Random.Range(1, 6);
            }
            yield return new WaitForSeconds(delay);
            // RPM drops from 151 to 5 only when the first timer finishes; later timers leave it at
            // 5.
            if (RPM == 151f)
            {
                RPM = 5f;
            }
            if (pauseRotation)
            {
                StopWheel = true;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "nail" && !GP_Script.isGameFinished)
        {
            // Destroy only takes effect at the end of the frame, so the tag is changed first. This
            // stops a second trigger in the same frame from counting this nail again.
            col.gameObject.transform.tag = "Finish";
            Destroy(col.gameObject);
            gameObject.GetComponent<AudioSource>().Play();
            GameObject fixedNail = Instantiate(Gp_Objects.Fixed_Nail, Gp_Objects.gameObject.transform);
            // Reparenting the nail to the ball makes it turn with the ball.
            fixedNail.transform.parent = gameObject.transform;
            fixedNail.name = "FixNail" + Gp_Objects.nail_number;
            // Turning the particle object off and then on restarts its effect for each hit.
            Gp_Objects.HitParticle.SetActive(false);
            Gp_Objects.HitParticle.SetActive(true);
            Gp_Objects.targetNails--;
            GameManager.Instance.nail_Streak++;
            Gp_Objects.CreateNewNail();
        }
    }

    private void ShowTrophiesAndFixedNails()
    {
        int nailsToShow = Gp_Objects.No_Fixed_Nails[Gp_Objects.current_Level - 1];
        // Slots are drawn from 0 to 9, so more than 10 nails could never all be placed and the
        // loop below would never end.
        if (nailsToShow > 10)
        {
            nailsToShow = 10;
        }
        while (nailsToShow > 0)
        {
            // The loop keeps drawing until it finds an inactive slot, so each nail goes into a
            // different slot.
            int slot = Random.Range(0, 10);
            if (!Fixed_Nails[slot].activeSelf)
            {
                Fixed_Nails[slot].SetActive(true);
                nailsToShow--;
            }
        }
        if (Gp_Objects.current_Level == 1)
        {
            Ball_Trophies = 0;
        }
        else if (Gp_Objects.current_Level < 6)
        {
            Ball_Trophies = Random.Range(0, 3);
        }
        else
        {
            Ball_Trophies = Random.Range(0, 5);
        }
        // The bound is inclusive, so one more trophy than Ball_Trophies is shown. Level 1 shows
        // one trophy, levels 2 to 5 show one to three, and later levels show one to five.
        for (int i = 0; i <= Ball_Trophies; i++)
        {
            Trophies[i].SetActive(true);
        }
        int childCount = gameObject.transform.childCount;
        // The first two children are always kept, and every inactive child after them is
        // destroyed. Destroy is deferred, so child indices do not shift during the loop.
        for (int j = 2; j < childCount; j++)
        {
            if (!gameObject.transform.GetChild(j).gameObject.activeInHierarchy)
            {
                Destroy(gameObject.transform.GetChild(j).gameObject);
            }
        }
    }

    private void CreateLevelDifficulty()
    {
        SpeedChange();
    }
}
