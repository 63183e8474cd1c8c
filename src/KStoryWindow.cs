/*
 * Story popup that shows a title, a text and a live 3D figure. Init builds an off-screen camera, a
 * 500x500 render texture and a mannequin far out along X, and shows the texture in the img
 * UITexture. SetStory fills the labels, and Release tears down the camera, mannequin and texture.
 */
using UnityEngine;
using KEngine;

public class KStoryWindow : KWindow
{
    private const float RTT_POSITION_X = -3000.0f;
    /// <summary>
    /// Y is 1.0 and Z is 2 - 4.6 = -2.6, so the camera sits 2.6 units behind the mannequin placed
    /// at (-3000, 0, 0) along Z.
    /// </summary>
    private const float RTT_POSITION_Y = 0 + 1.0f;      //_Center(Y축 센터)
    private const float RTT_POSITION_Z = 2 - 4.6f;      //DISTANCE(거리) + PADDING

    private UITexture m_image;
    private UILabel m_labName;
    private UILabel m_labStory;

    private string m_title;
    private string m_story;

    private RenderTexture m_rtt;
    private GameObject m_goCamera;
    private Camera m_camera;

    private KMannequin m_mannequin;
    
	public override bool Init ()
    {
        base.Init();

        CreateRtt();
 
        m_image = KUtil.FindComponentByName<UITexture>(gameObject, "img");
        m_image.mainTexture = m_rtt;

        m_labName = KUtil.FindComponentByName<UILabel>(gameObject, "name");
        m_labStory = KUtil.FindComponentByName<UILabel>(gameObject, "story");

        return true;
    }

    public override void Release() 
    {
        NGUITools.Destroy(m_goCamera);

        KMonoSingletonGeneratable<KActorManager>.Instance.RemoveManneguin();

        m_image = null;
        if (m_rtt != null)
        {
            // The texture's GPU memory is released before the texture object itself is destroyed.
            m_rtt.Release();
            UnityEngine.Object.Destroy(m_rtt);
        }
        m_rtt = null;
        m_goCamera = null;
        m_camera = null;
        m_mannequin = null;
    }

    public void SetStory(string title, string story)
    {
        m_title = title;
        m_story = story;

        m_labName.text = m_title;
        m_labStory.text = m_story;
    }

    private void CreateRtt()
    {
        if (null == m_camera)
        {
            m_goCamera = new GameObject("rtt camera");
            m_goCamera.transform.position = new Vector3(RTT_POSITION_X, RTT_POSITION_Y, RTT_POSITION_Z);

            m_camera = m_goCamera.AddComponent<Camera>();
            // Renders only the RTT layer and clears to fully transparent black, so the UITexture
            // shows the figure with no background.
            m_camera.cullingMask = (1 << LayerMask.NameToLayer("RTT"));
            m_camera.clearFlags = CameraClearFlags.Color;
            m_camera.backgroundColor = new Color(0, 0, 0, 0);
            m_camera.fieldOfView = 30;
        }

        if (null == m_rtt)
        {
            const int WIDTH = 500;
            const int HEIGHT = 500;
            const int DEPTH = 16;

            m_rtt = new RenderTexture(WIDTH, HEIGHT, DEPTH, RenderTextureFormat.ARGB32);

            // The camera must exist before the texture can be attached, which is why the camera
            // block comes first; each block is skipped when its object already exists.
            m_camera.targetTexture = m_rtt;
            m_camera.Render();
        }

        if(null == m_mannequin)
        {
            // Turned 180 degrees about Y so it faces back toward the camera, which looks along +Z
            // from behind it.
            m_mannequin = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMannequin(new Vector3(-3000, 0, 0), Quaternion.Euler(0, 180.0f, 0.0f));
            m_mannequin.Avatar.SetAnimation("stand", true, 1.0f, 0.08f, false);
        }
    }
}
