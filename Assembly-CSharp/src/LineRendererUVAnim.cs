/*
 * Plays a sprite-sheet animation on the attached Renderer: Start scales the material texture down
 * to one cell, and Update shifts the texture offset to the cell for the elapsed time.
 */
using UnityEngine;

public class LineRendererUVAnim : MonoBehaviour
{
    //播放帧率
    public int fps;
    //列数和行数
    public int column, row;
    //每帧的宽高
    private Vector2 size;
    //当前是第几帧
    private int index;
    //渲染器
    private Renderer R;

    void Awake()
    {
    }

    void Start()
    {
        //材料的偏移和缩放，一张图中同时有行列时使用Offset用来实现动画
        size = new Vector2(1.0f / column, 1.0f / row);
        R = GetComponent<Renderer>();
        R.material.mainTextureScale = size;
    }

    void Update()
    {
        index = (int)(Time.time * fps);
        //数学中取余数的方法
        int u = index % column;
        // With column 4, row 2 and index 5, u is 1, v is 1 and the offset is (0.25, 0); v 0 maps
        // to the top row.
        int v = (index % (row * column)) / column;
        //从左向右，从下到上排列，得到的偏移值位于左下角
        Vector2 offset = new Vector2(u * size.x, 1.0f - size.y - v * size.y);
        R.material.SetTextureOffset("_MainTex", offset);

    }
}
