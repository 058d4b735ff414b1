/*
 * Persistent music player. After each level load it picks titlemusic for scene indices 0 and 29
 * and levelmusic for any other index. Each frame it starts or stops playback to match the Settings
 * object's musicon flag.
 */
using UnityEngine;

public class music : MonoBehaviour {
	
	public Settings settings;
	private AudioSource audios;
	
	public AudioClip titlemusic;
	public AudioClip levelmusic;
	
	public void Awake(){
		DontDestroyOnLoad(this);
		if (FindObjectsOfType(GetType()).Length > 1){
			Destroy(gameObject);
		}
	}
	
	void Start () 
	{
		if (GameObject.FindGameObjectWithTag("Settings"))
		settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<Settings>();
		
		audios = GetComponent<AudioSource>();
	}
	
	void OnLevelWasLoaded (int level){
		if (level == 0) {
			audios.clip = titlemusic;
		}
		if (level == 29) {
			audios.clip = titlemusic;
		}
		if (level != 0 && level != 29) {	
			audios.clip = levelmusic;
		}
	}
	
	void Update () {
		// If Start found no Settings-tagged object, this component never starts or stops the
		// music.
		if (settings)
		{
		if (!GetComponent<AudioSource>().isPlaying && settings.musicon == true){
			audios.Play();
				} 
		if (GetComponent<AudioSource>().isPlaying && settings.musicon == false){
			audios.Stop();
				}
		}
	}
}
