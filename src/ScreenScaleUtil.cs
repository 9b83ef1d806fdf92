/*
 * Maps a fixed design resolution (800x480 by default) onto the real screen for IMGUI through one
 * uniform scale plus a centring translation. Setting ScaleType or ScreenSize to a new value
 * recomputes the cached matrix and ScaleRate. Screen size changes are not detected, so call Update
 * after one. BeginScreenScale saves GUI.matrix and multiplies in the scale, and EndScreenScale
 * restores it. Only one level is active at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public enum ScreenScaleType
{
    None,
    Full,
    Fit,
}
public static class ScreenScaleUtil
{
    /// <summary>
    /// The field starts as None, so this assignment counts as a change and computes the initial Fit
    /// matrix.
    /// </summary>
    static ScreenScaleUtil()
    {
        ScaleType = ScreenScaleType.Fit;
    }

    private static  Matrix4x4 scaleMatrix = Matrix4x4.identity;

    public static Matrix4x4 ScaleMatrix
    {
        get
        {
            return scaleMatrix;
        }
    }

    private static ScreenScaleType scaleType;
    public static ScreenScaleType ScaleType
    {
        get
        {
            return scaleType;
        }
        set
        {
            // Equal values return early, so assigning the same value again does not refresh after
            // a resize; use Update for that.
            if (value == scaleType)
            {
                return;
            }
            scaleType = value;
            scaleMatrix = GetScreenScaleMatrix(screenSize, scaleType, out scaleRate);
        }
    }

    private static Vector2 screenSize = new Vector2(800, 480);
    public static Vector2 ScreenSize
    {
        get
        {
            return screenSize;
        }
        set
        {
            if (value == screenSize)
            {
                return;
            }
            screenSize = value;
            scaleMatrix = GetScreenScaleMatrix(screenSize, scaleType, out scaleRate);
        }
    }

    private static float scaleRate = 1;
    public static float ScaleRate
    {
        get
        {
            return scaleRate;
        }
    }

    public static void Update()
    {
        scaleMatrix = GetScreenScaleMatrix(screenSize, scaleType, out scaleRate);
    }

    public static Matrix4x4 GetScreenScaleMatrix(Vector2 screenSize, ScreenScaleType scaleType)
    {
        float rate;
        return GetScreenScaleMatrix(screenSize, scaleType, out rate);
    }
    public static Matrix4x4 GetScreenScaleMatrix(Vector2 screenSize, ScreenScaleType scaleType, out float rate)
    {
        // None returns identity with rate 1, so drawing happens in raw screen pixels.
        rate = 1;
        if (scaleType == ScreenScaleType.None)
        {
            return Matrix4x4.identity;
        }

        // Example, screen 1280x720 against design 800x480: the screen is wider (1.78 vs 1.67), so
        // the else branch runs. Fit gives rate 720/480 = 1.5, a 1200x720 area offset 40 in x. Full
        // gives rate 1280/800 = 1.6, 1280x768, offset -24 in y, cropping top and bottom equally.
        if (((float)Screen.width) / Screen.height < screenSize.x / screenSize.y)//要缩放的宽高比例 比 设计的宽高比例 要小 缩放的时候是要取最小的那个
        {
            if (scaleType == ScreenScaleType.Fit)
            {
                rate = Screen.width / screenSize.x;
            }
            else if (scaleType == ScreenScaleType.Full)
            {
                rate = Screen.height / screenSize.y;
            }
        }
        else
        {
            if (scaleType == ScreenScaleType.Fit)
            {
                rate = Screen.height / screenSize.y;
            }
            else if (scaleType == ScreenScaleType.Full)
            {
                rate = Screen.width / screenSize.x;
            }
        }
        // Offsets centre the scaled design area and turn negative when Full makes it larger than
        // the screen.
        return Matrix4x4.TRS(new Vector3((Screen.width - screenSize.x * rate) / 2, (Screen.height - screenSize.y * rate) / 2, 0), Quaternion.identity, new Vector3(rate, rate, 1));//缩放矩阵
    }
    private static List<Matrix4x4> lstMats = new List<Matrix4x4>();
    
    public static void BeginScreenScale()//开始缩放
    {
        // A second Begin before End is ignored, so an inner End restores the original matrix and
        // the outer End does nothing.
        if (lstMats.Count > 0)
        {
            return;
        }
        lstMats.Add(GUI.matrix);
        GUI.matrix *= ScreenScaleUtil.ScaleMatrix;
    }
    public static void BeginScreenScale(ScreenScaleType scaleType)//开始缩放
    {
        if (lstMats.Count > 0)
        {
            return;
        }
        lstMats.Add(GUI.matrix);
        // Uses the given type with the cached screenSize; ScaleRate and ScaleMatrix are left
        // unchanged.
        GUI.matrix *= ScreenScaleUtil.GetScreenScaleMatrix(screenSize,scaleType);
    }
    public static void EndScreenScale()
    {
        // End without a matching Begin does nothing.
        if (lstMats.Count <= 0)
        {
            return;
        }
        GUI.matrix = lstMats[lstMats.Count - 1];
        lstMats.RemoveAt(lstMats.Count - 1);
    }
}
