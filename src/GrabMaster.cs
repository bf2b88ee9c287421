/*
 * Base for the grab components: Awake caches the task, database and avatar singletons into fields,
 * which subclasses fill by calling base.Awake().
 */
using UnityEngine;

public class GrabMaster : EventDispatcher {
    public TaskConfiguration _TaskConfig;
    public Database          _Database;
    public AvatarConfiguration _AvatarConfig;

    protected void Awake()
    {
        _TaskConfig = TaskConfiguration._tConfigInstance;
        _Database = Database._DatabaseInstance;
        _AvatarConfig = AvatarConfiguration._aConfigInstance;
    }
}
