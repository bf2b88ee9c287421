/*
 * Base component that, in Awake, caches the task configuration, database and avatar configuration
 * singletons for subclasses, which call base.Awake from their own Awake.
 */
using UnityEngine;

public class SubMaster : MonoBehaviour
{
    public TaskConfiguration _TaskConfig;
    public Database _Database;
    public AvatarConfiguration _AvatarConfig;

    //PC側の機能を分割実装するための親スクリプト
    protected void Awake()
    {
        //参照取得
        _TaskConfig = TaskConfiguration._tConfigInstance;
        _Database = Database._DatabaseInstance;
        _AvatarConfig = AvatarConfiguration._aConfigInstance;
    }
}
