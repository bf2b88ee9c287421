/*
 * Base for the avatar components. Awake caches the task, database and avatar configuration
 * singletons that every subclass reads, so subclasses that hide Awake call base.Awake first. It
 * also offers helpers for the grab check, the avatar's screen position and its scale.
 */
using UnityEngine;

public class AvatarMaster : EventDispatcher {
    public TaskConfiguration _TaskConfig;
    public Database _Database;
    public AvatarConfiguration _AvatarConfig;

    //___________________________________________________________________________________________________

    //メソッド
    //___________________________________________________________________________________________________

    //Awake
    new protected void Awake()
    {
        _TaskConfig = TaskConfiguration._tConfigInstance;
        _Database = Database._DatabaseInstance;
        _AvatarConfig = AvatarConfiguration._aConfigInstance;
    }

    void Update()
    {

        // Each press of Up or Down changes the avatar's uniform scale by 0.01.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            _Database._Alice.transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            _Database._Alice.transform.localScale -= new Vector3(0.01f, 0.01f, 0.01f);
        }
    }
    


    //___________________________________________________________________________________________________
    //protected

    //class内でしか使わない
    //___________________________________________________________________________________________________

    //Grabしたオブジェクトとステージが指示したのが同じならtrue
    protected bool _grabbedCheck()
    {
        // Compares against the target of row NowLine, not row Now.
        if (_Database._grabbedName == _TaskConfig._tConfig[_Database.NowLine].TargetObj)
        {
            return true;
        }
        return false;
    }

    public Vector3 _WorldToScreen_Avatar()
    {
        // Unity screen coordinates are pixels with the origin at the bottom left, so GUI drawing
        // must flip Y.
        return _Database._Camera.GetComponent<Camera>().WorldToScreenPoint(_Database._Avatar.position);
    }


    public void editSize_Avatar(float size)
    {
        _Database._agent.transform.localScale = new Vector3(size, size, size);
    }

}
