/*
 * Turns one finger on a GUITexture thumbstick into steering and movement of the Player-tagged
 * character. Update latches onto the first touch that hits the stick and then tracks it by
 * fingerId. Each frame, moveJoyStick clamps the stick around its rest spot, picks a speed and walk
 * clip, and stores joyDelta, which movePlayerWithRotation turns into yaw and a CharacterController
 * move. A speed button sets playerSpeed to 10 for three seconds and then to 3. Nothing runs while
 * StaticVariables.game_Pause is set, and application quit and pause are forwarded to the imported
 * SDK's static calls.
 */
using GssAdSdk;
using UnityEngine;

public class PlayerJoyStick : MonoBehaviour
{
    public Transform player;
    CharacterController controller;
    public GameObject MainCamera;
    public GameObject SpeedButton;

    bool isMovingBackWard;
    /// <summary>
    /// -1 means no touch is held. This is an index into this frame's touches only, so Update
    /// re-derives it from fingerToWatch every frame.
    /// </summary>
    int touchToWatch = -1;
    int fingerToWatch;

    float playerSpeed;
    Vector3 joystickOrigionalpos;
    Vector3 joyDelta;
    Transform joyTrans;
    public bool isJoyStickTouched;


    float speed = 1f;
    float distanceSpeed;
    /// <summary>
    /// Largest stick offset in screen fractions. moveJoyStick clamps to this, so distanceSpeed
    /// never exceeds it.
    /// </summary>
    public float maxJoyDelta = 0.05f;
    /// <summary>
    /// Starts at 2, and runIdleAnim then alternates 2, 1, 2, 1, never reaching 0.
    /// </summary>
    int animIndex = 2;

    string[] AnimationClipsIdle;
    string[] AnimationClipsWalk;

    AudioScript mAudioScript;

    void Start()
    {
        playerSpeed = 5;
        joyTrans = this.transform;
        joystickOrigionalpos = this.transform.position;
        controller = player.gameObject.GetComponent("CharacterController") as CharacterController;
        AnimationClipsIdle = new string[] { "idle", "idle", "idle" };
        AnimationClipsWalk = new string[] { "move", "move", "move" };

        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();


        controller = player.GetComponent<CharacterController>();
        SpeedButton.GetComponent<DialogButton>().TouchDown_Click_Event += SpeedButtonClickListener;
        SpeedButton.GetComponent<DialogButton>().TouchUp_Click_Event += SpeedButtonUpClickListener;
    }

    void Update()
    {
        // The player transform is looked up by tag every frame, replacing whatever was assigned.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        if (!StaticVariables.game_Pause)
        {
            // Acquire step: only when no finger owns the stick, take the first touch whose
            // position hits the GUITexture.
            if (Input.touchCount > 0 && !isJoyStickTouched)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (guiTexture != null)
                    {
                        if (guiTexture.HitTest(Input.GetTouch(i).position))
                        {
                            isJoyStickTouched = true;
                            touchToWatch = i;
                            fingerToWatch = Input.GetTouch(i).fingerId;
                            break;
                        }
                    }
                }
            }
            //else cleanup cos no touches remain
            else if (Input.touchCount == 0 && isJoyStickTouched)
            {
                isJoyStickTouched = false;
                joyTrans.position = joystickOrigionalpos;
                touchToWatch = -1;
                runIdleAnim();
            }

            //watch our touch
            if (isJoyStickTouched && Input.touchCount > 0)
            {
                // The watched touch is found again by its finger, as its index shifts when an earlier
                // finger lifts. Leaving the left quarter of the screen, or lifting it, releases the
                // stick and plays idle.
                touchToWatch = -1;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).fingerId == fingerToWatch)
                    {
                        touchToWatch = i;
                    }
                }
                // Screen.width / 4 is integer division, e.g. 1080 / 4 = 270 pixels. A finger that
                // is no longer present leaves the index at -1 and also takes the release branch.
                if (touchToWatch >= 0 && Input.GetTouch(touchToWatch).position.x < Screen.width / 4)
                {
                    joyTrans.position = moveJoyStick();
                    movePlayerWithRotation();

                }
                else
                {
                    isJoyStickTouched = false;
                    joyTrans.position = joystickOrigionalpos;
                    runIdleAnim();
                }
            }
        }

    }

    void SpeedButtonClickListener(GameObject Sender)
    {
        mAudioScript.playButtonClickSound();
    }

    void SpeedButtonUpClickListener(GameObject Sender)
    {
        SpeedButton.SetActive(false);
        // The button is hidden so it cannot be pressed again until PlayerSlowSpeed runs 3 seconds
        // later and shows it.
        playerSpeed = 10;
        Invoke("PlayerSlowSpeed", 3);

    }

    /// <summary>
    /// Leaves playerSpeed at 3 rather than the starting 5 once the first boost ends.
    /// </summary>
    void PlayerSlowSpeed()
    {
        SpeedButton.SetActive(true);
        playerSpeed = 3;
    }

    Vector3 moveJoyStick()
    {
        // Touch pixels become screen fractions, e.g. x 540 on a 1080-wide screen gives 0.5, which
        // matches the stick's own position units.
        float inputx = Input.GetTouch(touchToWatch).position.x / Screen.width;
        float inputy = Input.GetTouch(touchToWatch).position.y / Screen.height;

        // The offset from rest is clamped to length maxJoyDelta. With rest at (0.1, 0.1) and a
        // touch at (0.2, 0.1), the 0.1 offset shrinks to 0.05, giving (0.15, 0.1).
        Vector3 tempPos = Vector3.ClampMagnitude(new Vector3(inputx - joystickOrigionalpos.x, inputy - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
        // Screen vertical offset goes to x, negated, and horizontal offset goes to z.
        // movePlayerWithRotation reads z as turn and x as forward.
        joyDelta = new Vector3(-1 * (tempPos.y - joystickOrigionalpos.y), 0, (tempPos.x - joystickOrigionalpos.x));

        distanceSpeed = Vector3.Distance(tempPos, joystickOrigionalpos);
        // joyTrans.position still holds last frame's clamped position here, so backward is judged
        // from the previous frame's stick height below 0.11.
        if (joyTrans.position.y < 0.11)
        {
            isMovingBackWard = true;
        }
        else
        {
            isMovingBackWard = false;
        }


        // Bands: under 0.04 or backward gives speed 3 and walk clip 2, 0.04 to 0.07 gives 2 and
        // clip 0, and above 0.07 gives 3 and clip 1. All three walk entries are "move".
        if (distanceSpeed < 0.04 || isMovingBackWard)
        {
            speed = 3.0f;
            runWalkAnim(2);
        }
        else if (distanceSpeed >= 0.04 && distanceSpeed <= 0.07)
        {
            speed = 2;
            runWalkAnim(0);
        }
        else if (distanceSpeed > 0.07)
        {
            speed = 3;
            runWalkAnim(1);
        }

        return tempPos;
    }

    /// <summary>
    /// Called on every release. It plays the idle clip at animIndex and then advances the index.
    /// </summary>
    public void runIdleAnim()
    {
        player.animation.Play(AnimationClipsIdle[animIndex]);
        animIndex++;
        if (animIndex > 2)
        {
            animIndex = 1;
        }
    }
    public void runWalkAnim(int animIndexX)
    {
        player.animation.Play(AnimationClipsWalk[animIndexX]);
    }



    public void movePlayerWithRotation()
    {

        // Yaw comes from the horizontal offset and is not scaled by Time.deltaTime. joyDelta.z
        // 0.05 at speed 3 gives 0.05 × 3 × 15 = 2.25 degrees per frame.
        player.Rotate(player.up * joyDelta.z * speed * 15);
        // Pushing the stick up makes joyDelta.x negative, and the -1 flips it to forward. With
        // joyDelta.x -0.05, playerSpeed 5 and speed 3, that is 0.05 × 5 × 3 × 10 = 7.5 units per
        // second.
        controller.Move((player.forward * joyDelta.x  - player.right * joyDelta.z) * playerSpeed * Time.deltaTime * -1 * speed * 10);
    }

    void OnApplicationQuit()
    {
        MelrovikAds.onApplicationQuit();
    }

    /// <summary>
    /// Unity calls this with true on pause and false on return.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        MelrovikAds.onApplicationPause(isPaused);
    }

    void onApplicationResume(bool isPaused)
    {
        if (isPaused)
        {
            MelrovikAds.onApplicationResume();
        }
    }
}
