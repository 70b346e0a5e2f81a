/*
 * A thumbstick variant that takes touch on Android and iPhone and the left mouse button elsewhere.
 * On mobile, each frame rescans all touches, holds the stick while some touch hits the GUITexture,
 * and releases it when the tracked finger ends or is canceled. On other platforms, a click on the
 * stick holds it until the button is released. While the stick is held and the mouse x is in the
 * left quarter of the screen, moveJoyStick clamps the stick and sets speed and animation, and
 * movePlayerWithRotation yaws the player and moves it along its forward axis. Unlike the
 * touch-only version, this one never checks the game pause flag.
 */
using UnityEngine;

public class PlayerJoyStickMouse : MonoBehaviour
{
    public Transform player;

    public bool isMovingBackWard;
    public GameObject MainCamera;

    float speed = 1f;
    public float playerSpeed = 0.5f;
    Vector3 joystickOrigionalpos;
    Vector3 joyDelta;
    Transform joyTrans;
    public bool isJoyStickTouched;
    public float maxJoyDelta = 0.05f;
    float distanceSpeed;
    /// <summary>
    /// Starts at 1, so idle clips alternate 1, 2, 1 from the first release.
    /// </summary>
    public int animIndex = 1;

    /// <summary>
    /// Any Inspector values are replaced in Start with three "idle" and three "move" entries.
    /// </summary>
    public string[] AnimationClipsIdle;
    public string[] AnimationClipsWalk;
    Vector3 TouchPosition;

    CharacterController controller;

    int fingerId;

    AudioScript mAudioScript;

    void Start()
    {
        joyTrans = this.transform;
        joystickOrigionalpos = this.transform.position;
        controller = player.gameObject.GetComponent("CharacterController") as CharacterController;

        AnimationClipsIdle = new string[] { "idle", "idle", "idle" };
        AnimationClipsWalk = new string[] { "move", "move", "move" };

        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();


        controller = player.GetComponent<CharacterController>();
    }

    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        //on Android or iPhone, handle touch based command here
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Reset every frame and set again only when a touch hits the texture, so on mobile the
            // stick is held only on frames where some touch is on it.
            isJoyStickTouched = false;
            for (int i = 0; i < Input.touchCount; i++)
            {

                //if any finger hit joystick
                if (guiTexture != null)
                {
                    // The !isJoyStickTouched check keeps the first hitting touch, so TouchPosition
                    // and fingerId come from that touch.
                    if (guiTexture.HitTest(Input.GetTouch(i).position) && !isJoyStickTouched)
                    {

                        TouchPosition = Input.GetTouch(i).position;
                        isJoyStickTouched = true;
                        fingerId = Input.GetTouch(i).fingerId;
                    }
                }
                // A canceled or ended phase of the tracked finger resets here.
                if (Input.GetTouch(i).phase == TouchPhase.Canceled || Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    if (Input.GetTouch(i).fingerId == fingerId)
                    {
                        isJoyStickTouched = false;
                        joyTrans.position = joystickOrigionalpos;
                        // -1 stops later touches from matching until a new hit stores a finger.
                        fingerId = -1;
                        runIdleAnim();
                    }

                }

            }

        }
        else if (Input.GetMouseButtonDown(0))
        {
            // Mouse-down holds the stick only when the click lands on the texture. The hold then
            // lasts across frames until button-up.
            if (guiTexture != null && guiTexture.HitTest(Input.mousePosition))
            {
                isJoyStickTouched = true;
            }


        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Button-up releases the stick wherever the pointer is.
            isJoyStickTouched = false;
            joyTrans.position = joystickOrigionalpos;
            runIdleAnim();

        }


        //watch our touch
        if (isJoyStickTouched)
        {
            // Screen.width / 4 is integer division, e.g. 1920 / 4 = 480 pixels.
            if (Input.mousePosition.x < Screen.width / 4)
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

    Vector3 moveJoyStick()
    {
        // Mouse pixels become screen fractions. On mobile they are replaced by TouchPosition,
        // which Update stores only on the frame a touch hits the stick.
        float inputx = Input.mousePosition.x / Screen.width;
        float inputy = Input.mousePosition.y / Screen.height;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            inputx = TouchPosition.x / Screen.width;
            inputy = TouchPosition.y / Screen.height;
        }


        // Same clamp as the touch version: the offset from rest is limited to length maxJoyDelta,
        // so distanceSpeed cannot exceed it.
        Vector3 tempPos = Vector3.ClampMagnitude(new Vector3(inputx - joystickOrigionalpos.x, inputy - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
        joyDelta = new Vector3(-1 * (tempPos.y - joystickOrigionalpos.y), 0, (tempPos.x - joystickOrigionalpos.x));

        distanceSpeed = Vector3.Distance(tempPos, joystickOrigionalpos);
        if (joyTrans.position.y < 0.11)
        {
            isMovingBackWard = true;
        }
        else
        {
            isMovingBackWard = false;
        }

        // Same bands as the touch version, except the middle band uses speed 1.5.
        if (distanceSpeed < 0.04 || isMovingBackWard)
        {
            speed = 3.0f;
            runWalkAnim(2);
        }
        else if (distanceSpeed >= 0.04 && distanceSpeed <= 0.07)
        {
            speed = 1.5f;
            runWalkAnim(0);
        }
        else if (distanceSpeed > 0.07)
        {
            speed = 3;
            runWalkAnim(1);
        }

        return tempPos;
    }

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
        // Yaw factor is 10 here: joyDelta.z 0.05 at speed 3 gives 1.5 degrees per frame.
        player.Rotate(player.up * joyDelta.z * speed * 10);

        // Backward ignores playerSpeed and speed and moves 10 units per second along the player's
        // local back.
        if (isMovingBackWard)
        {
            controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * 10 * -1));
        }
        else
        {
            // Moves forward only, never sideways, so the stick's sideways offset only turns the
            // player. With playerSpeed 0.5 and speed 3, that is 1.5 units per second.
            controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
        }

    }

}
