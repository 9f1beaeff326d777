/*
 * Counts frames every frequency seconds and shows the rate on a tk2dTextMesh label on the same
 * object.
 */
using System.Collections;
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    public int FramesPerSec { get; protected set; }

    public float frequency = 0.5f;

    private tk2dTextMesh fpsLabel;

    private void Start()
    {
        fpsLabel = GetComponent<tk2dTextMesh>();
        // Places the label at minus half the screen size divided by 100; e.g. a 1280x720 screen
        // gives (-6.4, -3.6).
        fpsLabel.transform.position = new Vector3(-Screen.width * 0.5f / 100, -Screen.height * 0.5f / 100, fpsLabel.transform.position.z);
        StartCoroutine(FPS());
    }

    private IEnumerator FPS()
    {
        for (; ;)
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            // WaitForSeconds follows scaled time, so the real elapsed span is measured instead of
            // assuming frequency.
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // Display it
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
            fpsLabel.text = "FPS: " + FramesPerSec.ToString();
        }
    }
}
