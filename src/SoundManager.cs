/*
 * Keeps one persistent audio manager that plays looping music through its own AudioSource and
 * plays one-shot sounds on temporary child objects named after the clip plus "_Audio". The play
 * methods look up these objects by name to limit duplicates or schedule them for removal. Music
 * and sound volumes are loaded from PlayerPrefs on Awake, and the toggles write them back. The
 * click sound's end time is tracked so Update can remove its object once it finishes.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public AudioClip clickSound;
    private float timeEnd;
    private bool clickSoundPlaying;
    public AudioClip themeMusicPlay;
    public AudioClip themeMusic;
    public AudioClip stickSound;
    public AudioClip brickSound;
    public AudioClip itemSound;
    public AudioClip itemBadSound;
    public AudioClip loseBallSound;
    public AudioClip levelFaildSound;
    public AudioClip levelCompletedSound;
    public AudioClip racketHitSound;    
    public float volumeSound = 1f;
    public float volumeMusic = 1f;
    private AudioSource aSrc;
    public static SoundManager instance;
    private float timeCheckSoundDestroy;
    private float maxPlaySoundDestroy = 0.1f;

    // Use this for initialization
    void Awake() {
        // The first instance becomes the shared instance, and any later one destroys its own
        // object.
        if (instance == null) {
            instance = this;
        } else {
            DestroyObject(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        if (PlayerPrefs.HasKey(StaticStrings.MUSIC)) {
            volumeMusic = PlayerPrefs.GetFloat(StaticStrings.MUSIC);
        }
        if (PlayerPrefs.HasKey(StaticStrings.SOUND)) {
            volumeSound = PlayerPrefs.GetFloat(StaticStrings.SOUND);
        }

        aSrc = GetComponent<AudioSource>();
        // Awake also resets the time scale to 1.
        Time.timeScale = 1;
    }

    /// <summary>
    /// timeCheckSoundDestroy grows here and throttles PlaySoundDestroy.
    /// </summary>
    private void Update() {
        timeCheckSoundDestroy += Time.deltaTime;
        // Music volume is applied every frame, so OnOffMusic and Mute take effect without
        // restarting the music.
        aSrc.volume = volumeMusic;
        if (timeEnd < Time.realtimeSinceStartup) {
            if (clickSoundPlaying) {
                GameObject _GameObjectSound = GameObject.Find(clickSound.name.ToString() + "_Audio");
                DestroyObject(_GameObjectSound);
                clickSoundPlaying = false;
            }
        }
    }

    public void PlayClip(AudioClip clip) {
        try {
            aSrc.clip = clip;
            // Play only starts if the clip's data is already loaded, but the clip is still
            // assigned and set to loop either way.
            if (aSrc.clip.loadState == AudioDataLoadState.Loaded) {
                aSrc.Play();

            }
            aSrc.playOnAwake = true;
            aSrc.loop = true;
        } catch {
            Debug.Log("Error Play Clip " + (clip ? clip.name : "null"));
        }
    }

    public void PlaySound(AudioClip sound, float volume) {
        if (sound) {
            // Skips the clip while an object with its name still exists, so at most one copy of it
            // plays through this method at a time.
            if (GameObject.Find(sound.name.ToString() + "_Audio") == null) {
                GameObject _go = new GameObject(sound.name.ToString() + "_Audio");
                _go.transform.parent = transform;
                AudioSource _aSrc = _go.AddComponent<AudioSource>();
                _aSrc.clip = sound;
                _aSrc.volume = volume;
                _aSrc.Play();
                if(_go != null) {
                    Destroy(_go, sound.length);
                }
                // Only the click sound sets timeEnd, and Update then removes its object by name
                // once that time passes.
                if (sound.name.ToString() == clickSound.name.ToString()) {
                    clickSoundPlaying = true;
                    timeEnd = Time.realtimeSinceStartup + sound.length;
                }
            }
        }
    }

    public void PlaySoundDestroy(AudioClip sound, float volume) {
        // Allows at most one play per 0.1 seconds. For example, a call 0.05 seconds after the last
        // play returns without sound.
        if (timeCheckSoundDestroy < maxPlaySoundDestroy)
            return;
        // Any copy already playing is scheduled for removal after one clip length, and a new copy
        // is created regardless.
        if (sound && GameObject.Find(sound.name.ToString() + "_Audio") != null) {
            Destroy(GameObject.Find(sound.name.ToString() + "_Audio"), sound.length);
        }
        if (sound) {
            GameObject _go = new GameObject(sound.name.ToString() + "_Audio");
            _go.transform.parent = transform;
            AudioSource _aSrc = _go.AddComponent<AudioSource>();
            _aSrc.clip = sound;
            _aSrc.volume = volume;
            _aSrc.Play();
            if (_go != null) {
                Destroy(_go, sound.length);
            }
            if (sound.name.ToString() == clickSound.name.ToString()) {
                clickSoundPlaying = true;
                timeEnd = Time.realtimeSinceStartup + sound.length;
            }
        }
        timeCheckSoundDestroy = 0;
    }

    /// <summary>
    /// Like PlaySound, but the object lives for the given time instead of the clip length, and the
    /// click sound is not tracked.
    /// </summary>
    public void PlaySound(AudioClip sound, float volume, float time) {
        if(sound) {
            if(GameObject.Find(sound.name.ToString() + "_Audio") == null) {
                GameObject _go = new GameObject(sound.name.ToString() + "_Audio");
                _go.transform.parent = transform;
                AudioSource _aSrc = _go.AddComponent<AudioSource>();
                _aSrc.clip = sound;
                _aSrc.volume = volume;
                _aSrc.Play();
                if(_go != null) {
                    Destroy(_go, time);
                }
            }
        }
    }

    /// <summary>
    /// Has no name check, so several copies of the same clip can overlap.
    /// </summary>
    public void PlaySoundUnlimit(AudioClip sound, float volume) {
        if (sound) {
            {
                GameObject _go = new GameObject(sound.name.ToString() + "_Audio");
                _go.transform.parent = transform;
                AudioSource _aSrc = _go.AddComponent<AudioSource>();
                _aSrc.clip = sound;
                _aSrc.volume = volume;
                _aSrc.Play();
                if(_go != null) {
                    Destroy(_go, sound.length);
                }
                if (sound.name.ToString() == clickSound.name.ToString()) {
                    clickSoundPlaying = true;
                    timeEnd = Time.realtimeSinceStartup + sound.length;
                }
            }
        }
    }

    public void StopAllMusic() {
        // Pauses every AudioSource in the scene, sound effects included, not only the music
        // source.
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
        if(audioSources.Length > 0) {
            for(int i = 0; i < audioSources.Length; i++) {
                audioSources[i].Pause();
            }
        }
    }

    public void clickedSound() {
        PlaySoundUnlimit(clickSound, volumeSound);
    }

    public void OnOffMusic() {
        clickedSound();
        // Flips between 0 and 1, so any nonzero stored volume becomes 0.
        volumeMusic = volumeMusic == 0 ? 1 : 0;
        PlayerPrefs.SetFloat(StaticStrings.MUSIC, volumeMusic);
    }

    public void OnOffSound() {
        clickedSound();
        volumeSound = volumeSound == 0 ? 1 : 0;
        PlayerPrefs.SetFloat(StaticStrings.SOUND, volumeSound);

    }

    public void Mute(int mute) {
        // A value of 1 unmutes both channels and any other value mutes them; unlike the toggles,
        // nothing is saved to PlayerPrefs.
        volumeMusic = mute == 1 ? 1 : 0;
        volumeSound = mute == 1 ? 1 : 0;
    }


}
