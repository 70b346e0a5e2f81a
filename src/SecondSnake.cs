/*
 * Makes a companion creature mirror the Player-tagged object's animation each frame. It plays idle
 * for idle, move for move while following FollowPoint, attack half a second after the player
 * attacks while facing HuntPos, and death for death. Following depends on the loaded level name.
 * In Level6 it snaps onto FollowPoint, in Levels 1, 3, 4, 5 and 7 it steers a NavMeshAgent there,
 * and in any other level it only plays move.
 */
using UnityEngine;

public class SecondSnake : MonoBehaviour
{

    public Transform FollowPoint;
    public Transform HuntPos;
    public GameObject Player;
    public float speed;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Player = GameObject.FindGameObjectWithTag("Player");


        if (Player.animation.IsPlaying("idle") || Player.animation.IsPlaying("idle_01"))
        {
            animation.Play("idle");
        }
        if (Player.animation.IsPlaying("move"))
        {
            if (Application.loadedLevelName == "Level6")
            {
                transform.LookAt(FollowPoint.transform.position);
                transform.position = FollowPoint.transform.position;
            }
            if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level3" || Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level7")
            {
                GetComponent<NavMeshAgent>().destination = FollowPoint.position;
            }
            animation.Play("move");
        }

        if (Player.animation.IsPlaying("attack"))
        {
            transform.LookAt(HuntPos.transform.position);
            // A new delayed call is queued on every frame the player's attack clip is playing.
            Invoke("AttackNow", 0.5f);
        }
        if (Player.animation.IsPlaying("death"))
        {
            gameObject.animation.Play("death");
        }


    }
    void AttackNow()
    {
        animation.Play("attack");

    }

}
