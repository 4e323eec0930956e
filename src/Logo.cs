/*
 * Shows a splash texture for three seconds, then loads the "Open" scene. InitGame fits a 1280x720
 * box inside the screen at the same aspect ratio and centres it. Update counts down the timer, and
 * OnGUI draws the texture into that box every frame.
 */
using UnityEngine;
using Core.Loader;
using SprotoType;

public class Logo : MonoBehaviour
{
    public Texture tex;
    public float w;
    public float h;
    public float rx;
    public float ry;

    private float mImageAspect;
    private float mShowTime;

    private void Start()
    {
        InitGame();
    }

    private void InitGame()
    {
        GameMgr gameMgr = GameMgr.GetInstance();

        Application.targetFrameRate = GlobalConstants.FPS;

        Input.multiTouchEnabled = false;

        w = 1280;
        h = 720;

        // Keeps the 16:9 ratio so DrawTexture crops against it, even after AutoSize changes w and
        // h.
        mImageAspect = (float) w / (float) h;
        AutoSize(Screen.width, Screen.height, ref w, ref h);


        // Half of the leftover space on each side centres the box, leaving letterbox bars on one
        // axis.
        rx = (Screen.width - w) / 2;
        ry = (Screen.height - h) / 2;

        mShowTime = 3.0f;
    }

    /// <summary>
    /// Scales the image to the largest size that fits inside the container without changing its
    /// aspect ratio. For example, in a 1000x1000 container, 16:9 (about 1.78) is wider than 1.0, so
    /// the else branch gives 1000x562.5.
    /// </summary>
    static void AutoSize(float containerW, float containerH, ref float imageW, ref float imageH)
    {
        float imageAspect = imageW / imageH;
        float containerAspect = containerW / containerH;

        // An image narrower than the container is limited by the container's height, so it fills
        // the full height.
        if (imageAspect < containerAspect)
        {
            imageW = containerH * imageAspect;
            imageH = containerH;
        }
        else
        {
            imageW = containerW;
            imageH = containerW / imageAspect;
        }
    }

    private void Update()
    {
        if (mShowTime > 0)
        {
            mShowTime -= Time.deltaTime;
            // The outer check stops later frames once the timer reaches zero, so the scene load is
            // requested only once.
            if (mShowTime <= 0)
            {
                Application.LoadLevel("Open");
            }
        }
    }

    private void OnGUI()
    {
        GUI.DrawTexture(new Rect(rx, ry, w, h), tex, ScaleMode.ScaleAndCrop, false, mImageAspect);
    }


}
