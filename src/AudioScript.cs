/*
 * Plays the game's sounds from one place. Awake adds one AudioSource per clip to this object, and
 * other scripts ask for a sound through playMusic with an integer code. Codes 0, 1, 3, 4, 6 to 9
 * and 11 to 13 start their clip only if it is not already playing, while 2 (eating) and -1
 * (background music) play even if already playing. Every code except -2 is gated on
 * StaticVariables.soundsEnabled; -2 stops the background music regardless. Start also resets
 * Time.timeScale to 1.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {

	public AudioClip EnemyDeathClip; 
	public AudioClip SnakeDeathClip;
	public AudioClip bgMusic;
	public AudioClip SnakeAttackClip;
	public AudioClip EnemyAttackClip;
	public AudioClip LevelCompleteClip;
	public AudioClip LevelFailClip;
	public AudioClip eatingClip;
	public AudioClip buttonClick;
	public AudioClip smallAttackClip;
	public AudioClip runClip;
	public AudioClip waterSplashClip;
	public AudioClip crashClip;
	public AudioClip ElephantClip;
	AudioSource EnemyDeathSource;
	AudioSource SnakeDeathSource;
	AudioSource bgMusicAudioSource;
	AudioSource SnakeAttackSource;
	AudioSource EnemyAttackSource;
	AudioSource LevelCompleteSource;
	AudioSource LevelFailSource;
	AudioSource eatingSource;
	AudioSource buttonClickSource;
	AudioSource smallAttackSource;
	AudioSource runSource;
	AudioSource crashSource;
	AudioSource waterSplashSource;
	AudioSource ElephantSource;

	void Start () {
			Time.timeScale = 1;
	}

	/// <summary>
	/// Adds and configures a new AudioSource on this GameObject; each call adds another component,
	/// so Awake calls it once per clip.
	/// </summary>
	AudioSource getAudioSource(AudioClip clip,bool loop,bool playAwake,float vol)
	{
		AudioSource newAudio = (AudioSource)gameObject.AddComponent("AudioSource");
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		
		return newAudio;
	}

	void Awake(){
		// Only the background music loops and is flagged playOnAwake; the other sources wait for
		// playMusic.
		bgMusicAudioSource = getAudioSource(bgMusic,true,true,0.5f);
		SnakeAttackSource = getAudioSource(SnakeAttackClip,false,false,1.0f);
		EnemyAttackSource = getAudioSource(EnemyAttackClip,false,false,3.0f);
		LevelCompleteSource = getAudioSource(LevelCompleteClip,false,false,1.0f);
		LevelFailSource = getAudioSource(LevelFailClip,false,false,1.0f);
		eatingSource = getAudioSource(eatingClip,false,false,0.5f);
		smallAttackSource = getAudioSource(smallAttackClip,false,false,1.0f);
	   	crashSource = getAudioSource(crashClip,false,false,1.0f);
		runSource = getAudioSource(runClip,false,false,0.1f);
		waterSplashSource = getAudioSource(waterSplashClip,false,false,1.0f);
		EnemyDeathSource = getAudioSource(EnemyDeathClip,false,false,1.0f);
		ElephantSource = getAudioSource(ElephantClip,false,false,1.0f);
		SnakeDeathSource = getAudioSource(SnakeDeathClip,false,false,1.0f);
		buttonClickSource = getAudioSource(buttonClick,false,false,1.0f);
	}

	/// <summary>
	/// Codes with no branch, such as 5 or 10, do nothing.
	/// </summary>
	public void playMusic(int sound){
		if(StaticVariables.soundsEnabled == true){
			if(sound == 0){
				if(!SnakeAttackSource.isPlaying){
					SnakeAttackSource.Play();
				}		
			}else if(sound == 1){
				if(!EnemyAttackSource.isPlaying){
					EnemyAttackSource.Play();
				}	
			}else if(sound == 3){
				if(!LevelCompleteSource.isPlaying){
					LevelCompleteSource.Play();
				}	
			}else if(sound == 4){
				if(!LevelFailSource.isPlaying){
					LevelFailSource.Play();
				}	
			}else if(sound == 2){
					eatingSource.Play();
			}else if(sound == -1){
					bgMusicAudioSource.Play();
			}else if(sound == 6){
				if(!smallAttackSource.isPlaying){
					smallAttackSource.Play();
				}
			}else if(sound == 7){
				if(!runSource.isPlaying){
					runSource.Play();
				}
			}else if(sound == 8){
				if(!waterSplashSource.isPlaying){
					waterSplashSource.Play();
				}
			}else if(sound == 9){
				if(!crashSource.isPlaying){
					crashSource.Play();
				}
			}else if(sound == 11){
				if(!EnemyDeathSource.isPlaying){
					EnemyDeathSource.Play();
				}
			}
			else if(sound == 12){
				if(!SnakeDeathSource.isPlaying){
					SnakeDeathSource.Play();
				}
			} else if(sound == 13){
				if(!ElephantSource.isPlaying){
					ElephantSource.Play();
				}
			}
		}
		// Kept outside the soundsEnabled check, so turning sounds off still lets music be stopped.
		if(sound == -2){
			bgMusicAudioSource.Stop();
		}
	}
	public void playButtonClickSound(){
		if(StaticVariables.soundsEnabled == true){
			buttonClickSource.Play();
		}
	}

	/// <summary>
	/// Stops the sources for codes 0 and 7; the skip handler in AttackButtonScript calls this when
	/// it ends the attack.
	/// </summary>
	public void stopWalkingSound(){
		SnakeAttackSource.Stop();
		runSource.Stop();
	}
}
