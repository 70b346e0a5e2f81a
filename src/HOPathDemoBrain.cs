using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;
 
public class HOPathDemoBrain : MonoBehaviour
{   
 	public Transform CubeTrans1;
     
     // Moves the cube along its path in an endless loop, orientated to the path.
    void Start()
    {
        HOTween.Init(true,true,true);
		
		// isMoving is only ever set to true, so Update plays the clip every frame.
		isMoving = true;
		
		// One lap takes 20 seconds; -1 loops forever, and Restart jumps back to the path start
		// after each lap.
		HOTween.To(CubeTrans1, 20F, new TweenParms().Prop("position",CubeTrans1.GetComponent<HOPath>().MakePlugVector3Path().OrientToPath())
			.Loops(-1,LoopType.Restart)
			.Ease(EaseType.Linear));
    }
	
	bool isMoving;
	public Transform Player;
	
	void Update(){
		
		if(isMoving == true){
			Player.animation.Play("Tarsus");
		}
		
			
	}
}
