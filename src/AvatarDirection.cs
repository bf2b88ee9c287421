/*
 * Turns the avatar each frame toward the target or the camera, chosen from Database._AvatarState.
 * Walking and any unlisted state face the target, while the idle and prompt states face the
 * camera.
 */
using UnityEngine;

public class AvatarDirection : AvatarMaster
{
    private Vector3 Look;

    void Awake()
    {
        base.Awake();
    }

    // 振り向く先を求める
    Vector3 _DecideLookPos()
    {
        if (_Database._AvatarState == "Walking")
        {
            return _Database._Target.position;
        }
        else if (_Database._AvatarState == "Idle" || _Database._AvatarState == "VerbalPrompt2" || _Database._AvatarState == "VerbalPrompt1")
        {
            // カメラの位置.
            return _Database._Camera.position;
        }
        else if (_Database._AvatarState == "PhysicalPrompt1" || _Database._AvatarState == "PhysicalPrompt2" || _Database._AvatarState == "Thanks" || _Database._AvatarState == "AutoCompletion")
        {
            return _Database._Camera.position;
        }
        else
        {
            return _Database._Target.position;
        }
    }

    void Update()
    {
        Look = _DecideLookPos();
        // Using the avatar's own height keeps the turn horizontal, so it never tilts.
        Look.y = transform.position.y;
        transform.LookAt(Look);
    }
}
