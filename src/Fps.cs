/*
 * Tracks and draws an on-screen frame-rate readout. idel has to be called once per frame to
 * collect samples, and every m_update_interval seconds it averages them into m_fps. show draws
 * that value with GUILayout, so it has to be called during an OnGUI pass. Both do nothing while
 * the readout is hidden.
 */
using UnityEngine;
using VELBEVEX;

public class Fps : MonoSingleton<Fps>
{


    bool m_visible_flg = false;                 //FPS表示フラグ
    float m_update_interval = 0.1f;             //表示更新間隔
    float m_accum = 0.0f;                       //更新間隔内表示合計
    int m_frames = 0;                           //フレーム数
    float m_time_left = 0.0f;                   //更新までの残り時間
    int m_font_size = 20;                       //文字サイズ
    float m_fps = 0;                            //フレームレート

    /** 表示・非表示設定
    *
    * @param [in] _visible	true=表示　false=非表示
    */
    public void setVisible(bool _visible)
    {
        m_visible_flg = _visible;
        // Restarts the averaging countdown; the frame sum and frame count keep their values.
        m_time_left = m_update_interval;
    }

    /** 文字サイズ設定
    *
    * @param [in] _size 文字サイ
    */
    public void setFontSize(int _size)
    {
        m_font_size = _size;
    }

    /** 描画処理
    *
    */
    public void show()
    {

        if (m_visible_flg)
        {
            GUIStyle style = new GUIStyle();
            style.fontSize = m_font_size;
            
            if (m_fps > 30)
            {
                style.normal.textColor = Color.green;
            }
            else if (m_fps > 15)
            {
                style.normal.textColor = Color.yellow;
            }
            else
            {
                style.normal.textColor = Color.red;
            }
            style.contentOffset = new Vector2(Screen.width - 300, 20);
            GUILayout.Label("Fps：" + m_fps.ToString("f0"), style);
        }
    }

    /** 根据帧处理
    */
    public void idel()
    {

        if (m_visible_flg)
        {
            m_time_left -= Time.deltaTime;
            // Time.deltaTime already scales with Time.timeScale, so this adds the real rate. With
            // 0.02 s frames each sample is 50, and five samples average to 50 fps.
            m_accum += Time.timeScale / Time.deltaTime;
            ++m_frames;

            if (m_time_left <= 0.0)
            {
                m_fps = m_accum / m_frames;
                m_time_left = m_update_interval;
                m_accum = 0f;
                m_frames = 0;
            }
        }
    }
}
