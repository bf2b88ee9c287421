/*
 * Holds per-task prompt texts and audio entries copied from resource assets, and works out where
 * the avatar walks for each task's inductive prompt. Awake registers the instance, loads the
 * English text asset and the audio asset, and fixes MAXLINE from the text rows. Start fetches the
 * TaskConfiguration and Database instances and copies both assets into arrays. Each frame, Update
 * fills in unset walk positions from object positions in Database and writes the current task's
 * row index to Database.Line. editLanguage swaps the text asset and rebuilds its array, which
 * clears the walk positions so they are recomputed.
 */
using UnityEngine;

public class AvatarConfiguration : MonoBehaviour
{
    private TaskConfiguration _TaskConfig;   // TaskConfigurationクラスのインスタンス.
    private Database _Database;   // Databaseクラスのインスタンス.

    /// <summary>
    /// Set by the first instance's Awake; a later instance logs an error and leaves it unchanged.
    /// </summary>
    public static AvatarConfiguration _aConfigInstance;

    /// <summary>
    /// Taken from the text asset's row count in Awake and not changed by editLanguage, so every
    /// asset read later needs at least this many rows.
    /// </summary>
    public int MAXLINE;   // タスク数.

    private InputAvatarConfig _input;

    // 構造体.
    public struct AvatarConfig
    {
        public int TaskNum;               // タスク番号.
        public string Gratitude;          // 感謝プロンプト.
        public string VerbalPrompt1;      // ケース1,ケース2時に与える言語プロンプト.
        public string VerbalPrompt2;      // ケース3以降に与える言語プロンプト.
        public string PhysicalPrompt1;    // ケース2,ケース3時に与える内容プロンプト.
        public string PhysicalPrompt2;    // ケース4以降に与える内容プロンプト.
        public string AutoCompletion;     // ケース4時に与える自動完了プロンプト.

        // 協力のプロンプト時の場所.
        // 誘導のプロンプト時の場所.
        public Vector3 CollaborativePos;
        public Vector3 InductivePos;
    }
    public AvatarConfig[] _aConfig;

    private AudioAvatarConfig _audio;

    // 構造体.
    public struct AudioConfig
    {
        public int TaskNum;               // タスク番号.
        public string VerbalPrompt1;      // ケース1,ケース2時に与える言語プロンプト.
        public string VerbalPrompt2;      // ケース3以降に与える言語プロンプト.
        public string PhysicalPrompt1;    // ケース2,ケース3時に与える内容プロンプト.
        public string PhysicalPrompt2;    // ケース4以降に与える内容プロンプト.
        public string Gratitude;          // 感謝プロンプト.
        public string AutoCompletion;     // ケース4時に与える自動完了プロンプト.
    }
    public AudioConfig[] _audioConfig;

    //========インスペクタからの入力=======================
    // 1から何番目のタスク(含む)までから誘導のプロンプトを与えるか.
    public int Base;

    // アバターのいる高さ.
    public float posy;
    //=====================================================

    private void _SetSingletonInstance()
    {
        // A second instance only logs and returns here; Awake still marks it persistent and loads
        // the assets.
        if (_aConfigInstance != null)
        {
            Debug.LogError("シングルトンオブジェクト" + this + "を多重生成しようとしています。");
            return;
        }

        _aConfigInstance = this;
    }

    private void _RemoveSingletonInstance()
    {
        // A rejected second instance leaves the registered one in place.
        if (_aConfigInstance == this)
        {
            _aConfigInstance = null;
        }
    }

    // インスペクタからInputAvatarConfigクラスに入力された値の格納.
    void _InputAvatarConfig()
    {
        // Rebuilding the array resets both positions to zero, so _DecideInductivePos treats every
        // row as unset again.
        _aConfig = new AvatarConfig[MAXLINE];
        for (int i = 0; i < MAXLINE; i++)
        {
            _aConfig[i].TaskNum = _input.param[i].TaskNum;
            _aConfig[i].VerbalPrompt1 = _input.param[i].VerbalPrompt1;
            _aConfig[i].VerbalPrompt2 = _input.param[i].VerbalPrompt2;
            _aConfig[i].PhysicalPrompt1 = _input.param[i].PhysicalPrompt1;
            _aConfig[i].PhysicalPrompt2 = _input.param[i].PhysicalPrompt2;
            _aConfig[i].Gratitude = _input.param[i].Gratitude;
            _aConfig[i].AutoCompletion = _input.param[i].AutoCompletion;
        }

        for (int j = 0; j < MAXLINE; j++)
        {
            _aConfig[j].InductivePos = new Vector3(0.0f, 0.0f, 0.0f);
            _aConfig[j].CollaborativePos = new Vector3(0.0f, 0.0f, 0.0f);
        }
    }

    // インスペクタからAudioAvatarConfigクラスに入力された値の格納.
    void _AudioAvatarConfig()
    {
        // Audio rows are matched to text rows by index, not by TaskNum.
        _audioConfig = new AudioConfig[MAXLINE];
        for (int i = 0; i < MAXLINE; i++)
        {
            _audioConfig[i].TaskNum = _audio.param[i].TaskNum;
            _audioConfig[i].VerbalPrompt1 = _audio.param[i].VerbalPrompt1;
            _audioConfig[i].VerbalPrompt2 = _audio.param[i].VerbalPrompt2;
            _audioConfig[i].PhysicalPrompt1 = _audio.param[i].PhysicalPrompt1;
            _audioConfig[i].PhysicalPrompt2 = _audio.param[i].PhysicalPrompt2;
            _audioConfig[i].Gratitude = _audio.param[i].Gratitude;
            _audioConfig[i].AutoCompletion = _audio.param[i].AutoCompletion;
        }
    }

    // 誘導のプロンプトを与えた際に歩かせるための位置を決定する.
    void _DecideInductivePos()
    {
        // Row i also indexes _TaskConfig._tConfig, so both arrays must list tasks in the same
        // order. A zero vector marks a row as unset, and rows already set are skipped on later
        // frames.
        for (int i = 1; i < MAXLINE; i++)   // i=0は起き上がりのタスクのため、1から.
        {
            if (_aConfig[i].InductivePos == new Vector3(0.0f, 0.0f, 0.0f))
            {
                if (_TaskConfig._tConfig[i].TargetObj == "BlueButton")
                {
                    // Example: a blue button at (3, 1, 4) with posy 5.7 gives (3, 5.7, 3.5).
                    _aConfig[i].InductivePos = new Vector3(_Database._BlueButton.position.x, posy, _Database._BlueButton.position.z - 0.5f);
                }
                else if (_TaskConfig._tConfig[i].TargetObj == "Filter")
                {
                    _aConfig[i].InductivePos = new Vector3(_Database._FilterDoor.position.x + 2.4f, posy, _Database._FilterDoor.position.z - 2.0f);
                }
                else if (_TaskConfig._tConfig[i].TargetObj == "GroundCoffee")
                {
                    _aConfig[i].InductivePos = new Vector3(_Database._FilterDoor.position.x + 2.4f, posy, _Database._FilterDoor.position.z - 2.0f);
                }
                else if (_TaskConfig._tConfig[i].TargetObj == "WaterPot")
                {
                    _aConfig[i].InductivePos = new Vector3(_Database._FilterDoor.position.x, posy, _Database._FilterDoor.position.z - 2.0f);
                }
                else if (_TaskConfig._tConfig[i].TargetObj == "CoffeePot")
                {
                    // A CoffeePot row with neither action keeps the zero vector, so it is checked
                    // again each frame.
                    if (_TaskConfig._tConfig[i].TargetAct == "Bring")
                    {
                        _aConfig[i].InductivePos = new Vector3(_Database._CoffeeMaker.position.x, posy, _Database._CoffeeMaker.position.z - 2.5f);
                    }else if (_TaskConfig._tConfig[i].TargetAct == "Bring and tip")
                    {
                        _aConfig[i].InductivePos = new Vector3(_Database._Cup.position.x, posy, _Database._Cup.position.z + 2.0f);
                    }
                }
                else if (_TaskConfig._tConfig[i].TargetObj == "RedButton")
                {
                    _aConfig[i].InductivePos = new Vector3(_Database._RedButton.position.x, posy, _Database._RedButton.position.z - 0.5f);
                }
                else if (_TaskConfig._tConfig[i].TargetObj == "CubeSugar")
                {
                    _aConfig[i].InductivePos = new Vector3(_Database._Cup.position.x, posy, _Database._Cup.position.z + 2.0f);    
                }
                else if (_TaskConfig._tConfig[i].TargetObj == "Milk")
                {
                    _aConfig[i].InductivePos = new Vector3(_Database._Cup.position.x, posy, _Database._Cup.position.z + 2.0f);
                }
                else
                {
                    // Any target name not listed above uses this position near the cup and becomes
                    // Base; when several such rows are filled in one pass, the highest index wins.
                    _aConfig[i].InductivePos = new Vector3(_Database._Cup.position.x - 2.3f, posy, _Database._Cup.position.z + 2.2f);
                    Base = i; // 起き上がるときの「きっかけ」アフォーダンスを捉えられるように、タスクが切り替わったときのみ全ての行動パターンのプロンプトを与えるため.
                }
            }
        }
    }

    //行数の確認.
    protected int LineConfirm(int now)
    {
        // Returns the first row whose TaskNum equals now, or 0 if none matches. Example: TaskNums
        // 0, 1, 3 and now = 3 give 2.
        int Line = 0;

        for (int i = 0; i < MAXLINE; ++i)
        {
            if (_aConfig[i].TaskNum == now)
            {
                Line = i;
                break;
            }
        }

        return Line;
    }

    void Awake()
    {
        _SetSingletonInstance();
        // Keeps this component alive across scene loads.
        DontDestroyOnLoad(this);

        // English is the default until editLanguage picks another asset.
        _input = Resources.Load("Data/InputAvatarConfig_eng") as InputAvatarConfig;
        _audio = Resources.Load("Data/AudioAvatarConfig") as AudioAvatarConfig;
        MAXLINE = _input.param.Count;
    }

    void Start()
    {
        // Both instances must be registered by the time this Start runs, since Update and
        // editLanguage use them without checks.
        _TaskConfig = TaskConfiguration._tConfigInstance;
        _Database = Database._DatabaseInstance;

        _InputAvatarConfig();   // クラスに入力された値を取得.
        _AudioAvatarConfig();   // クラスに入力された値を取得.

        // Overrides the inspector height; Start runs before the first Update, so every computed
        // walk position uses 5.7.
        posy = 5.7f;
    }

    /// <summary>
    /// Needs Start to have run, since it reads _Database.language. "fr" loads the unsuffixed asset,
    /// and an unknown code falls back to English. Only the text array is rebuilt; the audio entries
    /// stay as they were.
    /// </summary>
    public void editLanguage()
    {

        switch (_Database.language)
        {
            case ("fr"):
                _input = Resources.Load("Data/InputAvatarConfig") as InputAvatarConfig;
                break;
            case ("en"):
                _input = Resources.Load("Data/InputAvatarConfig_eng") as InputAvatarConfig;
                break;
            case ("jp"):
                _input = Resources.Load("Data/InputAvatarConfig_jp") as InputAvatarConfig;
                break;
            default:
                _input = Resources.Load("Data/InputAvatarConfig_eng") as InputAvatarConfig;
                break;
        }

        _InputAvatarConfig();
    }

    void Update()
    {
        _DecideInductivePos();

        // 行数の確認.
        _Database.Line = LineConfirm(_Database.Now);
    }

    public void OnDestroy()
    {
        _RemoveSingletonInstance();
    }
}
