/*
 * Zooms an orthographic camera onto two fighters, shows a title card, then hands control back to
 * the game and restores the view. FollowCharacter hides the top bar and gameplay UI, pauses
 * coroutines tagged "GP", and starts a per-frame run that shrinks the camera size until it reaches
 * LimitOrthographicSize. Partway through the zoom, that run rotates the background, freezes the
 * map, shows SecondCanvas and hides the other characters. Once the limit is reached, a delayed
 * chain releases the fighters, resumes "GP", restores the map and calls ResetScreen. Start must
 * run before ResetScreen, because it records the camera size that ResetScreen puts back.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;

public class CameraIntroCotroller : MonoBehaviour
{
    public AutoStretchSprite AutoScaleSprite;
    public Camera MyCamera;
    public bool UsingCurve;
    public AnimationCurve SpeedChangeCamSizeCurve;
    public float _timeZoom;
    public float SpeedChangeOrthographicSize;
    public float LimitOrthographicSize;
    public AnimationCurve CurverShakeCamera;
    public DotweenController Background;
    public GameObject SecondCanvas;
    public UnityEngine.UI.Text Title;
    public UnityEngine.UI.Text Description;

    float defaultScaleCamera;
    Vector3 defaultPositionBackgound;
    Vector3 defaultPositionCamera;
    Run Runable;
    private void Start()
    {
        // ResetScreen returns the camera to this size.
        defaultScaleCamera = MyCamera.orthographicSize;
        defaultPositionCamera = MyCamera.transform.position;
    }
    [ContextMenu("Follow")]
    public void FollowCharacter(Transform _char1, Transform _char2,string _title,string _description,float _offsetX=1,float _offsetY=0)
    {
        AutoScaleSprite.enabled = false;
        Singleton<GuiLevelController>.Instance.Top.RestartAnimation("HideTop");
        Singleton<GuiLevelController>.Instance.MainGamePlay.RestartAnimation("HideGameplay");
        float _timer = 0;
        float _t = 0;
        bool isAvailable = false;
        bool isAvailable2 = false;
        Title.text = _title;
        Description.text = _description;
        Timing.PauseCoroutines("GP");
        // The zoom target is offset from the first fighter only, and z stays at -10 so the camera
        // remains in front of the scene.
        Vector3 _target = new Vector3(_char1.position.x + _offsetX,_char1.position.y+_offsetY,-10);
        
        
        Runable = Run.EachFrame(() =>
        {
            if (UsingCurve)
            {
                // The curve is sampled at elapsed time over _timeZoom, so it shapes the shrink
                // speed across the zoom.
                MyCamera.orthographicSize -= Time.deltaTime * SpeedChangeCamSizeCurve.Evaluate(_timer / _timeZoom) * SpeedChangeOrthographicSize;
                // The lerp factor scales with (_offsetX - 1). With the default _offsetX of 1 the
                // factor is 0, so the camera only zooms and never moves toward _target.
                MyCamera.transform.position = Vector3.Lerp(MyCamera.transform.position,_target,_timeZoom*Time.deltaTime*(_offsetX-1)*0.5f);
            }
            else
            {
                // Without the curve, the size drops at a constant rate. For example, a size of 5,
                // a limit of 3 and a speed of 2 reach the limit in 1 second.
                MyCamera.orthographicSize -= Time.deltaTime * SpeedChangeOrthographicSize;
            }
            _timer += Time.deltaTime;
            
            // Clamping to the limit ends the zoom. The aborted run then schedules release after
            // 0.8 s and the map restore 1.5 s after that, 2.3 s in all.
            if (MyCamera.orthographicSize <= LimitOrthographicSize)
            {
                MyCamera.orthographicSize = LimitOrthographicSize;
                Runable.Abort();
                List<Transform> _fighters =new List<Transform>();
                _fighters.Add(_char1);
                _fighters.Add(_char2);
                Timing.CallDelayed(0.8f, () =>
                {
                    Singleton<Gamemanager>.Instance.ReleaseCharacter(_fighters);
                    Timing.ResumeCoroutines("GP");
                    Timing.CallDelayed(1.5f, () =>
                    {
                        Singleton<Gamemanager>.Instance.ShowCharaterAllMap();
                        ResetScreen();
                        Singleton<Gamemanager>.Instance.ReleaseAllMap(_char1,_char2);
                    });
                });
            }

            _t += Time.deltaTime;
            
            
            // The boolean latches make each stage fire once. With _timeZoom = 2, the background
            // rotates at about 1.12 s and the second canvas appears at about 1.43 s.
            if (_t > _timeZoom/1.78f &&!isAvailable)
            {
                isAvailable = true;
                    Background.RestartAnimation("Rotation1");
                    Singleton<Gamemanager>.Instance.FrozenAllMap();
                    
                
            }
            if (_t > _timeZoom/1.4f &&!isAvailable2)
            {
                isAvailable2 = true;
                SecondCanvas.gameObject.SetActive(true);
                    Singleton<Gamemanager>.Instance.HidenCharaterExcept(_char1,_char2);
                    
                
            }

        });


    }

    [ContextMenu("ResetScreen")]
    public void ResetScreen()
    {
        Background.transform.rotation = Quaternion.Euler(0,0,0);
        AutoScaleSprite.enabled = true;
        MyCamera.orthographicSize = defaultScaleCamera;
        // The camera position is reset to a fixed origin at z = -10, not to the fighter-relative
        // target.
        MyCamera.transform.position = new Vector3(0,0,-10);
        Singleton<GuiLevelController>.Instance.Top.RestartAnimation("ShowTop");
        Singleton<GuiLevelController>.Instance.MainGamePlay.RestartAnimation("ShowGameplay");
        SecondCanvas.gameObject.SetActive(false);
    }
}
