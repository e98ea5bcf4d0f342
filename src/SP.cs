/*
 * Plays the clips array back to back on the attached VideoPlayer and starts loading the Main scene
 * once the last clip ends. Awake needs at least one clip. Update switches clips when the frame
 * reaches frameCount - 1, for example frame 299 of a 300-frame clip.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class SP : MonoBehaviour
{
    VideoPlayer video;
    float videoFrame;
    public VideoClip[] clips;
    int index;
    UnityAction action;
    // Start is called before the first frame update
    void Awake()
    {
        video = GetComponent<VideoPlayer>();
        video.clip = clips[index++];
        video.Play();
        action = LoadScene;
    }

    // Update is called once per frame
    void Update()
    {

        videoFrame = video.frame;

        if (videoFrame >= video.frameCount - 1)
        {
            if (index < clips.Length)
            {
                video.clip = clips[index++];
                video.Play();
            }
            else
            {
                action?.Invoke();
                // Clearing action stops the load from firing again while the last clip stays on
                // its final frame.
                action = null;
            }
        }
    }

    void LoadScene() 
    {
        SceneManager.LoadSceneAsync("Main");
    }
}
