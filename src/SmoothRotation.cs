/*
 * Tilts this object's x rotation toward one of five angles, picked at random while
 * StaticVariables.istouch is set. A new pick is allowed at most every two seconds, because each
 * pick clears RandomCome and WaitforRandom sets it back. When istouch is false, the x angle eases
 * toward 0. The GeneralAttack object's audio starts, if sounds are enabled and it is idle, for the
 * return to 0 and for targets 30, -30 and -45, but not for 20 or 45.
 */
using UnityEngine;

public class SmoothRotation : MonoBehaviour {
	bool firstone;
	bool secondone;
	bool thirdone;
	bool forthone;
	bool fiveone;
	bool RandomCome=true;

	// Use this for initialization
	void Start () {
		// Until the first pick, the x angle is drawn toward 20 degrees.
		secondone=true;

	}
	
	// Update is called once per frame
	void Update () {
		if (StaticVariables.istouch)
		{
			if(RandomCome)
			{
				RandomCome=false;
				// The int overload of Random.Range excludes its upper bound, so this yields 1 to
				// 5, one value per flag.
				int RandomAttack=Random.Range(1,6);
				Invoke("WaitforRandom",2.0f);
				if(RandomAttack==1)
				{
					firstone=true;
					secondone=false;
					thirdone=false;
					forthone=false;
					fiveone=false;
				}
				if(RandomAttack==2)
				{
					firstone=false;
					secondone=true;
					thirdone=false;
					forthone=false;
					fiveone=false;
				}
				if(RandomAttack==3)
				{
					firstone=false;
					secondone=false;
					thirdone=true;
					forthone=false;
					fiveone=false;
				}
				if(RandomAttack==4)
				{
					firstone=false;
					secondone=false;
					thirdone=false;
					forthone=true;
					fiveone=false;
				}
				if(RandomAttack==5)
				{
					firstone=false;
					secondone=false;
					thirdone=false;
					forthone=false;
					fiveone=true;
				}
			}
		}
		// The chosen flag stays set after istouch clears, so in the same frame the angle is eased
		// toward 0 and then toward that flag's target.
		if (!StaticVariables.istouch)
		{
			if(StaticVariables.soundsEnabled && !GameObject.Find("GeneralAttack").audio.isPlaying)
			{
				GameObject.Find("GeneralAttack").audio.Play();
			}
			Vector3 euler = transform.eulerAngles;
			// At a rate of 2.5 per second and 60 fps, each frame covers about 4% of the remaining
			// angle.
			euler.x = Mathf.LerpAngle(euler.x, 0, Time.deltaTime * 2.5f);
			transform.eulerAngles = euler;
		}
		if(firstone)
		{
			if(StaticVariables.soundsEnabled && !GameObject.Find("GeneralAttack").audio.isPlaying)
			{
				GameObject.Find("GeneralAttack").audio.Play();
			}
			Vector3 euler = transform.eulerAngles;
			euler.x = Mathf.LerpAngle(euler.x, 30, Time.deltaTime * 2.5f);
			transform.eulerAngles = euler;
		}
		if(secondone)
		{
			Vector3 euler = transform.eulerAngles;
			euler.x = Mathf.LerpAngle(euler.x, 20, Time.deltaTime  * 2.5f);
			transform.eulerAngles = euler;
		}
		if(thirdone)
		{
			if(StaticVariables.soundsEnabled && !GameObject.Find("GeneralAttack").audio.isPlaying)
			{
				GameObject.Find("GeneralAttack").audio.Play();
			}
			Vector3 euler = transform.eulerAngles;
			euler.x = Mathf.LerpAngle(euler.x, -30, Time.deltaTime  * 2.5f);
			transform.eulerAngles = euler;
		}
		if(forthone)
		{
			if(StaticVariables.soundsEnabled && !GameObject.Find("GeneralAttack").audio.isPlaying)
			{
				GameObject.Find("GeneralAttack").audio.Play();
			}
			Vector3 euler = transform.eulerAngles;
			euler.x = Mathf.LerpAngle(euler.x, -45, Time.deltaTime * 2.5f);
			transform.eulerAngles = euler;
		}
		if(fiveone)
		{
			Vector3 euler = transform.eulerAngles;
			euler.x = Mathf.LerpAngle(euler.x, 45, Time.deltaTime * 2.5f);
			transform.eulerAngles = euler;
		}
	}
	void WaitforRandom()
	{
		RandomCome=true;
	}
}
