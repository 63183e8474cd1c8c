/*
 * Builds the scene's cameras and switches the follow camera between preset framings. Init must run
 * first: it creates a main camera with a disabled KCamera follower and a bloom effect, then a
 * second camera for the UI_EX layer. InitGame later points the follower at the actor manager's
 * champion and enables it. SetCameraState, SetCameraTarget and SetDistance write straight into the
 * follower's public fields, which it reads each frame.
 */
using UnityEngine;

public class KCameraManager : KMonoSingletonGeneratable<KCameraManager>
{
    GameObject m_goCamera;
    Camera m_camera;
    Camera m_camera2nd;
    KCamera m_gameCamera;
    UnityStandardAssets.ImageEffects.BloomOptimized m_bloom;

    eCAMERA_STATE m_state;

    public Camera GCam { get { return m_camera; } }

    public bool Init()
    {
        m_goCamera = new GameObject( "camera" );
        KUtil.AttachNodeIdentity( gameObject, m_goCamera );
        m_camera = m_goCamera.AddComponent<Camera>();
        m_camera.tag = "MainCamera";
        m_camera.clearFlags = CameraClearFlags.Color;

        // The mask starts empty and each named layer's bit is OR-ed in, so only these five layers
        // render here; UI_EX is left to the second camera.
        m_camera.cullingMask = 0;
        m_camera.cullingMask |= (1 << LayerMask.NameToLayer( "Default" ));
        m_camera.cullingMask |= (1 << LayerMask.NameToLayer( "BG" ));
        m_camera.cullingMask |= (1 << LayerMask.NameToLayer( "UNIT" ));
        m_camera.cullingMask |= (1 << LayerMask.NameToLayer( "IGNORE" ));
        m_camera.cullingMask |= (1 << LayerMask.NameToLayer( "WALL" ));

        m_camera.backgroundColor = Color.white;
        m_camera.fieldOfView = 30f;
        // Depth -1 draws before the second camera at depth 0, which clears only depth and so
        // overlays its layer on this image.
        m_camera.depth = -1;

        var tm = m_camera.transform;
        // LookRotation of the negated, normalized position aims the camera from (25, 40, -25) at
        // the world origin.
        Vector3 position = new Vector3( 25f, 40f, -25f );
        tm.position = position;
        tm.rotation = Quaternion.LookRotation( -position.normalized );

        m_gameCamera = m_goCamera.AddComponent<KCamera>();
        // The follower stays off until InitGame has a champion to follow, so this fixed view holds
        // until then.
        m_gameCamera.enabled = false;

        m_bloom = m_goCamera.AddComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
        m_bloom.threshold = 0.4f;
        m_bloom.intensity = 0.2f;
        m_bloom.blurSize = 2f;
        m_bloom.fastBloomShader = Resources.Load( "shaders/MobileBloom" ) as Shader;
        m_bloom.enabled = true;

        Create2ndCamera();

        return true;
    }

    void Create2ndCamera()
    {
        var go = new GameObject( "camera 2nd" );
        m_camera2nd = go.AddComponent<Camera>();
        m_camera2nd.clearFlags = CameraClearFlags.Depth;        
        m_camera2nd.cullingMask = (1 << LayerMask.NameToLayer( "UI_EX" ));
        m_camera2nd.fieldOfView = 30f;
        m_camera2nd.depth = 0;

        KUtil.AttachNodeIdentity( m_goCamera, go );
    }

    public void Tick()
    {
    }

    public void InitGame()
    {
        if (null != KMonoSingletonGeneratable<KActorManager>.Instance.Chamion)
        {
            m_gameCamera.m_target = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.gameObject.transform;
            m_gameCamera.enabled = true;
        }

        // From here the main camera no longer fills the frame with the white background color and
        // clears only depth.
        m_camera.clearFlags = CameraClearFlags.Depth;

        KMonoSingletonGeneratable<KGUI>.Instance.SetActiveBG( true );
    }

    public void SetCameraState(eCAMERA_STATE state)
    {
        m_state = state;

        // Only the three listed states change the follower; any other state is stored but leaves
        // angle, distance and target as they were. GAME reads the champion's TM, so the actor
        // manager must already have a champion.
        switch (m_state)
        {
            case eCAMERA_STATE.LOBBY_READY:
                {
                    this.m_gameCamera.m_angle = 35f;
                    this.m_gameCamera.m_dist = 45f;
                }
                break;
            case eCAMERA_STATE.LOBBY:
                {
                    this.m_gameCamera.m_angle = 20f;
                    this.m_gameCamera.m_dist = 20f;
                }
                break;
            case eCAMERA_STATE.GAME:
                {
                    this.m_gameCamera.m_angle = 35f;
                    this.m_gameCamera.m_dist = 30f;
                    this.m_gameCamera.m_target = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM;
                }
                break;
        }
    }

    public void SetCameraTarget(Transform target)
    {
        this.m_gameCamera.m_target = target;
    }

    public void SetDistance(float distance)
    {
        this.m_gameCamera.m_dist = distance;
    }
}
