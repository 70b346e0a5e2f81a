/*
 * Turns a sprite with a collider into a touch or mouse button. Each frame while active, it casts a
 * ray from the HUD camera through the pointer. When the ray hits its own transform, it shrinks
 * with an elastic iTween, swaps to texture2 and raises TouchDown_Click_Event. On release it scales
 * back to the size recorded in Start, restores texture1 and raises TouchUp_Click_Event. Start
 * forces landscape orientation, finds the camera by tag if none is assigned, and adjusts x scale
 * and position for the screen aspect before recording that size. A disabled button still tracks
 * selection but neither animates nor raises events.
 */
using System;
using UnityEngine;

public class DialogButton : MonoBehaviour {

    /// <summary>
    /// Handlers receive this button's GameObject; both events are checked for null before they are
    /// raised.
    /// </summary>
    public event Action<GameObject> TouchDown_Click_Event;
    public event Action<GameObject> TouchUp_Click_Event;
    public Sprite texture1;
    public Sprite texture2;
    /// <summary>
    /// Subtracted from the recorded scale while pressed: with px 1.0 and offsetX 0.5, the pressed x
    /// scale is 0.5.
    /// </summary>
    public float offsetX = 0.5f;
    public float offsetY = 0.5f;
    /// <summary>
    /// True from a press on this button until its release; a release raises TouchUp_Click_Event
    /// only when this is set.
    /// </summary>
    private bool isTouchDown = false;
    public bool hasTexture = false;
    private bool disabled = false;
    /// <summary>
    /// Gates all input handling in Update and is separate from the GameObject's own active state.
    /// </summary>
    private bool isActive = true;
	private SpriteRenderer render;
	public Camera cam;
	private Transform selected;
	private float px;
	private float py;
	public bool MultiresPosition=true;
	public bool MultiresScale=true;
	/// <summary>
	/// The reference resolution for makeMultiresolution, with an aspect ratio of 1.5.
	/// </summary>
	public int DefaultScreenHeight=640;
	public int DefaultScreenWidth=960;
	public int Tagging;

	void Start () {
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		if(cam==null){
			cam=GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}
		// Both flags, position only or scale only each lead to a single call; with both false,
		// nothing is adjusted.
		if(MultiresScale && MultiresPosition){
			makeMultiresolution(true,true);
		}
		else if(MultiresPosition){
			makeMultiresolution(false,true);
		}
		else if(MultiresScale)
		{
			makeMultiresolution(true,false);
		}
		// The size is recorded after the aspect adjustment, so pressing and releasing animate
		// around the adjusted scale.
		px=transform.localScale.x;
		py=transform.localScale.y;
		render = (SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
	}

    public void SetActive(bool s)
    {
        this.isActive = s;
    }

    public bool GetActive()
    {
        return this.isActive;
    }

    public void SetDisable(bool s)
    {
        this.disabled = s;
    }

    public bool isDisabled()
    {
        return this.disabled;
    }

    public void Normal()
    {
        if (this.hasTexture)
        {
            this.render.sprite = this.texture1;
        }
    }

    public void Selected()
    {
        if (this.hasTexture)
        {
            this.render.sprite = this.texture2;
        }
    }
    
    void Update()
    {
        if (this.isActive)
        {
            // The mouse ray is built on every platform; the Android branch replaces it with one
            // ray per touch.
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            if (Application.platform == RuntimePlatform.Android)
            {
                // Any touch that begins on this button presses it, whichever finger it is.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    ray = cam.ScreenPointToRay(touch.position);
                    if (touch.phase == TouchPhase.Began)
                    {
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, 100f))
                        {
                            // On Android only colliders tagged "Button" respond; the mouse branch
                            // below has no tag check.
                            if (hit.collider.tag == ("Button"))
                            {
                                print("jump");
                                if (hit.collider.transform == this.transform)
                                {
                                    this.selected = this.transform;
                                    this.isTouchDown = true;
                                    if (!this.disabled)
                                    {
                                        if (this.hasTexture)
                                            this.render.sprite = this.texture2;
										iTween.ScaleTo(transform.gameObject, iTween.Hash("x", (px - offsetX), "y", (py - offsetY), "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                        if (this.TouchDown_Click_Event != null)
                                        {
                                            this.TouchDown_Click_Event(this.transform.gameObject);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (touch.phase == TouchPhase.Ended)
                    {
                        // Any touch that ends releases a pressed button, even if a different
                        // finger pressed it, and every ending touch clears selected.
                        if (this.isTouchDown)
                        {
                            this.isTouchDown = false;
                            if (!this.disabled)
                            {
								iTween.ScaleTo(transform.gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                if (this.hasTexture)
                                    this.render.sprite = this.texture1;
                                if (this.TouchUp_Click_Event != null)
                                {
                                    this.TouchUp_Click_Event(this.transform.gameObject);
									}
                            }
                        }
                        this.selected = null;
                    }
                }
            }
            else
                {

				// The mouse press path matches the touch press path but skips the tag check.
				if (Input.GetMouseButtonDown(0))
				{
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, 100f))
                        {
							if(hit.collider.transform == this.transform){
                            this.selected = this.transform;
                            this.isTouchDown = true;
                            if (!this.disabled)
							{
									if (this.hasTexture)
                                        this.render.sprite = this.texture2;

									iTween.ScaleTo(transform.gameObject, iTween.Hash("x", (px - offsetX), "y", (py - offsetY), "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
									if (this.TouchDown_Click_Event != null)
									{
										this.TouchDown_Click_Event(this.transform.gameObject);
									}
								}
                            }
                        }
                    }
				// While the button is held, the ray is cast again each frame. If it still hits the
				// selected button, the pressed scale tween is restarted; if the pointer has slid
				// off, nothing changes until release.
				if (Input.GetMouseButton(0) && (this.selected && !this.disabled))
				{
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, 100f) && this.selected == hit.collider.transform)
                        {
                            if (this.isTouchDown)
                            {
                                if (this.hasTexture)
                                    this.render.sprite = this.texture2;
									iTween.ScaleTo(transform.gameObject, iTween.Hash("x", (px - offsetX), "y", (py - offsetY), "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                            }
                            else
                            {
                                iTween.ScaleTo(transform.gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                            }
                        }
                    }
                    // back to normal texture.
				else if (Input.GetMouseButtonUp(0) && this.selected)
				{
                        if (this.isTouchDown)
                        {
                            this.isTouchDown = false;
                            if (!this.disabled)
                            {
                                iTween.ScaleTo(transform.gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f,"easetype", iTween.EaseType.easeOutElastic));
                                if (this.hasTexture)
                                    this.render.sprite = this.texture1;
							if (this.TouchUp_Click_Event != null)
							{
								this.TouchUp_Click_Event(this.transform.gameObject);
							}
							}
                        }
                        this.selected = null;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a screen rect centred on the button's screen point, with y flipped against
        /// Screen.height. Its size comes from the sprite rect passed through Utils.getX and
        /// Utils.getY.
        /// </summary>
        private Rect createRect()
        {
            return new Rect(cam.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width) / 2, Screen.height - cam.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height) / 2,
		                Utils.getX(render.sprite.textureRect.width), Utils.getY(render.sprite.textureRect.height));
		}

	/// <summary>
	/// Rescales x for the screen aspect relative to 960x640. On a 1280x720 screen, an x scale of
	/// 1.0 becomes 1.0*640/960*1.778, about 1.185, and an x position of 3 becomes about 3.556. y
	/// and z are left unchanged.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale,bool MultiresPosition){
		float currentWidth=Screen.width;
		float currentHeight=Screen.height;
		float localScaleX=this.transform.localScale.x;
		float newScaleX=((localScaleX*DefaultScreenHeight)/DefaultScreenWidth)*(currentWidth/currentHeight);
		if(MultiresScale){
			transform.localScale=new Vector3(newScaleX,transform.localScale.y,transform.localScale.z);
		}
		if(MultiresPosition){
			float newPositionX=((transform.localPosition.x*DefaultScreenHeight)/DefaultScreenWidth)*(currentWidth/currentHeight);
			transform.localPosition=new Vector3(newPositionX,transform.localPosition.y,transform.localPosition.z);
		}
	}
}
