/*
 * Downloads a list of songs and plays them in a loop that survives scene loads. Awake keeps this
 * object and the loader texture and text alive, sizes one clip slot per song, picks the download
 * base path and then starts PlayMusic. PlayMusic shows progress for the first song, removes the
 * loader, starts DownloadRest for the others and then cycles through the shared clip array while
 * DownloadRest fills it.
 */
using UnityEngine;
using System.Collections;

public class OldMusicPlayer : MonoBehaviour
{
    public string[] songs;
    public GUITexture loaderBackground;
    public GUIText loaderText;
    void Awake()
    {
        Time.timeScale = 1.0f;
        
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(loaderBackground);
        DontDestroyOnLoad(loaderText);

        
        // Slots fill as downloads finish, and only indices 0 to 2 are ever set, so slots from 3
        // onward stay null and are skipped.
        clips = new AudioClip[(songs.Length)];
        

        // Web player builds load songs relative to the data path, and every other platform uses a
        // fixed remote base.
        if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
            prefix = Application.dataPath + "/";
        else
            prefix = "http://www.games.example/iloveclowns/";

        StartCoroutine("PlayMusic");
    }

    private AudioClip[] clips;
    private string prefix;

    private IEnumerator PlayMusic()
    {
        WWW firstDownload = new WWW(prefix + songs[0]);

        while (!firstDownload.isDone)
        {
            // A progress of 0.37 shows as 37%.
            loaderText.text = string.Format("Loading music... {0:0%}", firstDownload.progress);
            yield return new WaitForSeconds(0.2f);
        }

        Destroy(loaderText.gameObject);
        Destroy(loaderBackground.gameObject);

        clips[0] = firstDownload.oggVorbis;

        StartCoroutine("DownloadRest");

        while (true)
        {
            // Loops forever over the clips, skipping slots still null because their download has
            // not finished.
            foreach (AudioClip clip in clips)
            {
                if (clip == null)
                {
                    // Each null slot costs one frame, so the loop never spins without yielding.
                    yield return null;
                    continue;
                }
                audio.clip = clip;
                audio.Play();

                // The song plays in real time, so the wait ignores a lowered game time scale.
                float songEnd = Time.realtimeSinceStartup + clip.length;
                while (Time.realtimeSinceStartup < songEnd)
                    yield return null;
            }
        }

    }

    IEnumerator DownloadRest()
    {
        WWW nextDownload = new WWW(prefix + songs[1]);
        yield return nextDownload;
        clips[1] = nextDownload.oggVorbis;

        nextDownload = new WWW(prefix + songs[2]);
        yield return nextDownload;
        clips[2] = nextDownload.oggVorbis;
    }

    void Quit()
    {
        Application.Quit();
    }

    void Update()
    {

    }
}
