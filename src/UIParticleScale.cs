/*
 * Shrinks every child particle system's local scale on screens narrower than a 1080 by 1920 aspect
 * ratio. Awake records each system's starting scale, and Start rescales from those recorded values
 * so repeated runs never compound.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIParticleScale : MonoBehaviour
{
    class ScaleData
    {
        public Transform transform;
        public Vector3 beginScale = Vector3.one;
    }
    List<ScaleData> scaleDatas;
    void Awake()
    {
        scaleDatas = new List<ScaleData>();
        // Passing true also collects inactive children, so they are scaled when they are later
        // enabled.
        ParticleSystem[] particleSystems = transform.GetComponentsInChildren<ParticleSystem>(true);
        foreach (var particleSystem in particleSystems)
        {
            scaleDatas.Add(new ScaleData() { transform = particleSystem.transform, beginScale = particleSystem.transform.localScale });
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        float minWidth = 1080f;
        float minHeight = 1920f;

        float minRatio = minWidth / minHeight;
        float curRatio = (float)(Screen.width) / Screen.height;

        foreach (var data in scaleDatas)
        {
            if (data.transform != null)
            {
                if (curRatio < minRatio)
                {
                    // On a 1080 by 2400 screen, curRatio is 0.45 and minRatio is 0.5625, so scale
                    // is 0.8; a screen at the reference ratio or wider keeps beginScale.
                    float scale = curRatio / minRatio;
                    data.transform.localScale = data.beginScale * scale;
                }
                else
                {
                    data.transform.localScale = data.beginScale;
                }
            }
        }
    }

}
