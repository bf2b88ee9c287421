/*
 * Keeps a single shared store of scene references, controller and view components, hand, avatar
 * and display settings, and task progress, which other scripts reach through the static
 * _DatabaseInstance. Awake registers the first instance and keeps it across scene loads. Start
 * then reads the TaskConfiguration singleton, builds one taskManager entry per configured line and
 * resets them, and fills the arm and finger pose tables by converting fixed quaternions to Euler
 * angles. OnDestroy clears the static reference only when it still points at this object. Task
 * progress and pose data therefore hold their default or serialized values until Start has run.
 */
using UnityEngine;

/// <summary>
/// All public fields are serialized by Unity, so values set in the scene or inspector replace the
/// initializers written here.
/// </summary>
public class Database : MonoBehaviour {
	/// <summary>
	/// Progress record for one task line; Task and Comp are flags, time, TransTime and InstTime are
	/// floats set by initialize. Because this is a struct kept in an array, change it through
	/// _tMana[i].field; copying an element into a local and editing that leaves the array
	/// unchanged.
	/// </summary>
	public struct taskManager{
		public bool Task;
		public float time;
		public bool Comp;
		public float TransTime;
		public float InstTime;
	}

	//基礎的なモデル
	public Transform _Target;
	public Transform _Camera;
	public Transform _Cup;
	public Transform _CoffeeMaker;
	public Transform _FilterDoor;
	public Transform _MakerCap;
	public Transform _BlueButton;
	public Transform _RedButton;
	public Transform _Sugarpot;
	public Transform _CupContent;
	public Transform _Filter;
	public Transform _CoffeeBean;
	public Transform _GroundCoffee;
	public Transform _WaterPot;
	public Transform _CoffeePot;
	public Transform _CubeSugar;
	public Transform _Milk;

	public string language = "en";

	/// <summary>
	/// Cached copy of the TaskConfiguration singleton; stays null until Start assigns it.
	/// </summary>
	private TaskConfiguration _TaskConfig;
	/// <summary>
	/// Null until the first Database runs Awake; every script that uses this class goes through
	/// this one static reference.
	/// </summary>
	public  static  Database                _DatabaseInstance = null;

	//タスクの行程の状態を管理
	public taskManager[] _tMana;

	//手の設定
	public GameObject _Hand;
	public int handedness;
	public Transform _Arm;

	public bool tracking = true;
	public string _grabbedName;
	public string _AvatarState;

	public GameObject[] thumb = new GameObject[3];
	public GameObject[] index = new GameObject[3];
	public GameObject[] middle = new GameObject[3];
	public GameObject[] ring =  new GameObject[3];
	public GameObject[] pinky = new GameObject[3];

	public GameObject[] Sub2_thumb = new GameObject[3];
	public GameObject[] Sub2_index = new GameObject[3];
	public GameObject[] Sub2_middle =new GameObject[3];
	public GameObject[] Sub2_ring =  new GameObject[3];
	public GameObject[] Sub2_pinky = new GameObject[3];

	//コントローラー
	public ReactionController    _ReactionCtr;
	public BluebuttonController _BlueButtonCtr;
	public CoffeePotController   _CoffeePotCtr;
	public FilterController      _FilterCtr;
	public GroundCoffeeController _GroundCoffeeCtr;
	public MilkController _MilkCtr;
	public RedbuttonController   _RedButtonCtr;
	public SugarController       _SugarCtr;
	public WaterPotController    _WaterPotCtr;

	//ビュー
	public ReactionView    _ReactionView;
	public BluebuttonView _BlueButtonView;
	public CoffeePotView   _CoffeePotView;
	public FilterView      _FilterView;
	public GroundCoffeeView _GroundCoffeeView;
	public MilkView _MilkView;
	public RedbuttonView   _RedButtonView;
	public SugarView       _SugarView;
	public WaterPotView    _WaterPotView;

	//Leapmotionのリグドハンド
	public Leap.Unity.RigidHand _RiggedHand;

	//タスクマネージャ
	public TaskManager _TaskManager;
	public TrainingButton _TrainingButton;
	public TargetControl _TargetControl;
	public DataExporter _DataExporter;

	//アバター
	public Transform  _Avatar;
	public Transform  _Alice;
	public AvatarDecisionMarking _AvatarDecisionMarking;
	public AvatarMotionMarking _AvatarMotionMarking;
	public AvatarSounds _AvatarSounds;
	public AvatarWords _AvatarWords;
	public AvatarDirection _AvatarDir;
	public AvatarErrorLess _AvatarErrorLess;
	public Animator _animator;
	public UnityEngine.AI.NavMeshAgent _agent;
	public bool on_inst;
	public string HandGet;
	public int ErrorFlag;
	public bool _wander;

	//実体化
	public Transform _Balloon;

	//VR用
	public bool SetSubobj;
	public Transform _SubCamera;
	public SmoothFollow _SmoothFollow;
	public GameObject _Sub2Hand;
	public GameObject _Sub2Root;
	public GameObject _Sub2Arm;
	public GameObject _Sub2CoffeePot;
	public GameObject _Sub2Filter;
	public GameObject _Sub2GroundCoffee;
	public GameObject _Sub2Milk;
	public GameObject _Sub2WaterPot;
	public GameObject _Sub2CubeSugar;
	public Sub2Hand _Sub2HandScript;

	//マネージャで状態変化させるオブジェクト
	public int Now = 0;
	public int NowLine = 0;
	public int Line;

	//成功率高めるモード
	public int ErrorLessState = 0;
	public int errorlessTime = 10;

	//幽霊の腕挙動
	public bool GhostPerformAction = false;

	public bool menuViewable = false;
	public bool ghostHandSecurity = false;
	public bool VREnabled = false;


	//タスク用の手や腕の回転
	public Vector3 PushArm;
	public Vector3 ParallelArm;
	public Vector3 PerpendicArm;
	/// <summary>
	/// FinishedFingerSet writes indexes 0 to 2 of each of these arrays, so every array must keep a
	/// length of at least 3 after serialization, or Start throws IndexOutOfRangeException.
	/// </summary>
	public Vector3[] PushThumb = new Vector3[3];
	public Vector3[] PushIndex = new Vector3[3];
	public Vector3[] PushMiddle = new Vector3[3];
	public Vector3[] PushRing =  new Vector3[3];
	public Vector3[] PushPinky = new Vector3[3];
	public Vector3[] CoffeePotThumb = new Vector3[3];
	public Vector3[] CoffeePotIndex = new Vector3[3];
	public Vector3[] CoffeePotMiddle = new Vector3[3];
	public Vector3[] CoffeePotRing =  new Vector3[3];
	public Vector3[] CoffeePotPinky = new Vector3[3];
	public Vector3[] FilterThumb = new Vector3[3];
	public Vector3[] FilterIndex = new Vector3[3];
	public Vector3[] FilterMiddle = new Vector3[3];
	public Vector3[] FilterRing =  new Vector3[3];
	public Vector3[] FilterPinky = new Vector3[3];
	public Vector3[] WaterPotThumb = new Vector3[3];
	public Vector3[] WaterPotIndex = new Vector3[3];
	public Vector3[] WaterPotMiddle = new Vector3[3];
	public Vector3[] WaterPotRing =  new Vector3[3];
	public Vector3[] WaterPotPinky = new Vector3[3];
	public Vector3[] GroundCoffeeThumb = new Vector3[3];
	public Vector3[] GroundCoffeeIndex = new Vector3[3];
	public Vector3[] GroundCoffeeMiddle = new Vector3[3];
	public Vector3[] GroundCoffeeRing =  new Vector3[3];
	public Vector3[] GroundCoffeePinky = new Vector3[3];
	public Vector3[] MilkThumb = new Vector3[3];
	public Vector3[] MilkIndex = new Vector3[3];
	public Vector3[] MilkMiddle = new Vector3[3];
	public Vector3[] MilkRing =  new Vector3[3];
	public Vector3[] MilkPinky = new Vector3[3];
	public Vector3[] CubeSugarThumb = new Vector3[3];
	public Vector3[] CubeSugarIndex = new Vector3[3];
	public Vector3[] CubeSugarMiddle = new Vector3[3];
	public Vector3[] CubeSugarRing =  new Vector3[3];
	public Vector3[] CubeSugarPinky = new Vector3[3];







	//シングルトンに登録するメソッド
	private void _SetSingletonInstance(){
		// The first registration wins; a later instance only logs an error and leaves the static
		// reference pointing at the first one.
		if(_DatabaseInstance != null){
			Debug.LogError("シングルトンオブジェクト" + this + "を多重生成しようとしています。");
			return;
		}

		//静的なメンバ変数に自身のインスタンスを登録
		_DatabaseInstance = this;
	}

	//シーン遷移時の自身参照を削除するメソッド
	private void _RemoveSingletonInstance(){
		// A refused second Database leaves the registered one in place.
		if(_DatabaseInstance == this){
			_DatabaseInstance = null;
		}
	}

	/// <summary>
	/// Registration happens in Awake, so for objects present at scene load the static reference
	/// exists before any Start runs, including this object's own.
	/// </summary>
	private void Awake(){
		_SetSingletonInstance();
		// DontDestroyOnLoad runs whether or not _SetSingletonInstance registered this object,
		// because that method returns nothing for Awake to check.
		DontDestroyOnLoad (this);
	}

	/// <summary>
	/// Fills every pose field once by converting a fixed quaternion into Euler angles in degrees.
	/// The arm gets one vector per pose; each finger gets three entries per object. For example,
	/// PushMiddle[0] (0.5, 0, 0, 0.9) describes a turn of about 2·atan2(0.5, 0.9) ≈ 58 degrees
	/// about X.
	/// </summary>
	private void FinishedFingerSet(){
		PushArm   = new Quaternion(-0.4f,-0.1f,0.0f,0.9f).eulerAngles;
		ParallelArm = new Quaternion(-0.1f,0.0f,0.1f, -1.0f).eulerAngles;
		PerpendicArm = new Quaternion(0.2f,-0.2f, -0.7f,0.7f).eulerAngles;

		// Only the thumb rows of the push pose differ from one another at each index; middle, ring
		// and pinky share the same three values.
		PushThumb[0] = new Quaternion(-0.3f,-0.4f,0.1f,0.8f).eulerAngles;
		PushThumb[1] = new Quaternion(-0.3f,-0.3f,0.1f,0.9f).eulerAngles;
		PushThumb[2] = new Quaternion(-0.3f,-0.2f,0.2f,0.9f).eulerAngles;
		PushIndex[0] = new Quaternion(0.1f,0.0f,0.0f,-1.0f).eulerAngles;
		PushIndex[1] = new Quaternion(0.1f,0.0f,0.0f,1.0f).eulerAngles;
		PushIndex[2] = new Quaternion(0.1f,0.0f,0.0f,1.0f).eulerAngles;
		PushMiddle[0] =  new Quaternion(0.5f,0.0f,0.0f,0.9f).eulerAngles;
		PushMiddle[1] =  new Quaternion(0.9f,0.0f,0.0f,0.5f).eulerAngles;
		PushMiddle[2] = new Quaternion(1.0f,0.0f,0.0f,0.1f).eulerAngles;
		PushRing[0] =  new Quaternion(0.5f,0.0f,0.0f,0.9f).eulerAngles;
		PushRing[1] =  new Quaternion(0.9f,0.0f,0.0f,0.5f).eulerAngles;
		PushRing[2] = new Quaternion(1.0f,0.0f,0.0f,0.1f).eulerAngles;
		PushPinky[0] =  new Quaternion(0.5f,0.0f,0.0f,0.9f).eulerAngles;
		PushPinky[1] =  new Quaternion(0.9f,0.0f,0.0f,0.5f).eulerAngles;
		PushPinky[2] = new Quaternion(1.0f,0.0f,0.0f,0.1f).eulerAngles;

		// For the coffee pot, index, middle, ring and pinky share the same three quaternions, so a
		// change meant for one finger must be made in each of those rows.
		CoffeePotThumb[0] = new Quaternion(-0.4f,0.5f,-0.5f,-0.6f).eulerAngles;
		CoffeePotThumb[1] = new Quaternion(-0.6f,0.4f,-0.4f,-0.6f).eulerAngles;
		CoffeePotThumb[2] = new Quaternion(-0.3f,0.7f,-0.7f,-0.3f).eulerAngles;
		CoffeePotIndex[0] = new Quaternion(-0.3f,0.1f,-0.1f,-1.0f).eulerAngles;
		CoffeePotIndex[1] = new Quaternion(-0.4f,0.3f,-0.1f,-0.9f).eulerAngles;
		CoffeePotIndex[2] = new Quaternion(-0.5f,0.2f,-0.1f,-0.8f).eulerAngles;
		CoffeePotMiddle[0] =  new Quaternion(-0.3f,0.1f,-0.1f,-1.0f).eulerAngles;
		CoffeePotMiddle[1] =  new Quaternion(-0.4f,0.3f,-0.1f,-0.9f).eulerAngles;
		CoffeePotMiddle[2] = new Quaternion(-0.5f,0.2f,-0.1f,-0.8f).eulerAngles;
		CoffeePotRing[0] =  new Quaternion(-0.3f,0.1f,-0.1f,-1.0f).eulerAngles;
		CoffeePotRing[1] =  new Quaternion(-0.4f,0.3f,-0.1f,-0.9f).eulerAngles;
		CoffeePotRing[2] =  new Quaternion(-0.5f,0.2f,-0.1f,-0.8f).eulerAngles;
		CoffeePotPinky[0] =  new Quaternion(-0.3f,0.1f,-0.1f,-1.0f).eulerAngles;
		CoffeePotPinky[1] =  new Quaternion(-0.4f,0.3f,-0.1f,-0.9f).eulerAngles;
		CoffeePotPinky[2] =  new Quaternion(-0.5f,0.2f,-0.1f,-0.8f).eulerAngles;

		// As with the coffee pot, the four non-thumb fingers of the filter pose use identical
		// values.
		FilterThumb[0] = new Quaternion(-0.4f,0.3f,-0.3f,-0.8f).eulerAngles;
		FilterThumb[1] = new Quaternion(-0.4f,0.6f,-0.6f,-0.4f).eulerAngles;
		FilterThumb[2] = new Quaternion(-0.1f,0.7f,-0.7f,-0.2f).eulerAngles;
		FilterIndex[0]= new Quaternion(-0.5f,0.1f,-0.1f,-0.9f).eulerAngles;
		FilterIndex[1] = new Quaternion(-0.7f,0.2f,-0.2f,-0.7f).eulerAngles;
		FilterIndex[2] = new Quaternion(-0.7f,0.2f,-0.2f,-0.7f).eulerAngles;
		FilterMiddle[0] =  new Quaternion(-0.5f,0.1f,-0.1f,-0.9f).eulerAngles;
		FilterMiddle[1] =  new Quaternion(-0.7f,0.2f,-0.2f,-0.7f).eulerAngles;
		FilterMiddle[2] =  new Quaternion(-0.7f,0.2f,-0.2f,-0.7f).eulerAngles;
		FilterRing[0] =  new Quaternion(-0.5f,0.1f,-0.1f,-0.9f).eulerAngles;
		FilterRing[1] =  new Quaternion(-0.7f,0.2f,-0.2f,-0.7f).eulerAngles;
		FilterRing[2] =  new Quaternion(-0.7f,0.2f,-0.2f,-0.7f).eulerAngles;
		FilterPinky[0] =  new Quaternion(-0.5f,0.1f,-0.1f,-0.9f).eulerAngles;
		FilterPinky[1] =  new Quaternion(-0.7f,0.2f,-0.2f,-0.7f).eulerAngles;
		FilterPinky[2] =  new Quaternion(-0.7f,0.2f,-0.2f,-0.7f).eulerAngles;

		// In this table ring and pinky differ from index and middle only at entry 0; entries 1 and
		// 2 are shared by all four.
		WaterPotThumb[0] = new Quaternion(-0.1f,-0.7f,-0.1f,0.7f).eulerAngles;
		WaterPotThumb[1] = new Quaternion(-0.3f,-0.7f,0.1f,0.7f).eulerAngles;
		WaterPotThumb[2] = new Quaternion(-0.4f,-0.6f,0.3f,0.7f).eulerAngles;
		WaterPotIndex[0] = new Quaternion(0.4f,-0.4f,-0.6f,0.6f).eulerAngles;
		WaterPotIndex[1] = new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		WaterPotIndex[2] = new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		WaterPotMiddle[0] =  new Quaternion(0.4f,-0.4f,-0.6f,0.6f).eulerAngles;
		WaterPotMiddle[1] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		WaterPotMiddle[2] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		WaterPotRing[0] =  new Quaternion(0.4f,-0.4f,-0.6f,0.8f).eulerAngles;
		WaterPotRing[1] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		WaterPotRing[2] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		WaterPotPinky[0] =  new Quaternion(0.3f,-0.3f,-0.6f,0.6f).eulerAngles;
		WaterPotPinky[1] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		WaterPotPinky[2] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;

		// Entry for entry the same values as the WaterPot table above.
		GroundCoffeeThumb[0] = new Quaternion(-0.1f,-0.7f,-0.1f,0.7f).eulerAngles;
		GroundCoffeeThumb[1] = new Quaternion(-0.3f,-0.7f,0.1f,0.7f).eulerAngles;
		GroundCoffeeThumb[2] = new Quaternion(-0.4f,-0.6f,0.3f,0.7f).eulerAngles;
		GroundCoffeeIndex[0] = new Quaternion(0.4f,-0.4f,-0.6f,0.6f).eulerAngles;
		GroundCoffeeIndex[1] = new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		GroundCoffeeIndex[2] = new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		GroundCoffeeMiddle[0] =  new Quaternion(0.4f,-0.4f,-0.6f,0.6f).eulerAngles;
		GroundCoffeeMiddle[1] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		GroundCoffeeMiddle[2] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		GroundCoffeeRing[0] =  new Quaternion(0.4f,-0.4f,-0.6f,0.8f).eulerAngles;
		GroundCoffeeRing[1] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		GroundCoffeeRing[2] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		GroundCoffeePinky[0] =  new Quaternion(0.3f,-0.3f,-0.6f,0.6f).eulerAngles;
		GroundCoffeePinky[1] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		GroundCoffeePinky[2] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;

		// Also identical to the WaterPot table, so all three objects use one hand shape unless
		// these rows are edited separately.
		MilkThumb[0] = new Quaternion(-0.1f,-0.7f,-0.1f,0.7f).eulerAngles;
		MilkThumb[1] = new Quaternion(-0.3f,-0.7f,0.1f,0.7f).eulerAngles;
		MilkThumb[2] = new Quaternion(-0.4f,-0.6f,0.3f,0.7f).eulerAngles;
		MilkIndex[0] = new Quaternion(0.4f,-0.4f,-0.6f,0.6f).eulerAngles;
		MilkIndex[1] = new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		MilkIndex[2] = new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		MilkMiddle[0] =  new Quaternion(0.4f,-0.4f,-0.6f,0.6f).eulerAngles;
		MilkMiddle[1] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		MilkMiddle[2] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		MilkRing[0] =  new Quaternion(0.4f,-0.4f,-0.6f,0.8f).eulerAngles;
		MilkRing[1] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		MilkRing[2] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		MilkPinky[0] =  new Quaternion(0.3f,-0.3f,-0.6f,0.6f).eulerAngles;
		MilkPinky[1] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;
		MilkPinky[2] =  new Quaternion(0.5f,-0.5f,-0.5f,0.5f).eulerAngles;

		// Index has its own rows here, while middle, ring and pinky share one set.
		CubeSugarThumb[0] = new Quaternion(-0.2f,0.2f,-0.5f,-0.8f).eulerAngles;
		CubeSugarThumb[1] = new Quaternion(0.0f,0.6f,-0.7f,-0.4f).eulerAngles;
		CubeSugarThumb[2] = new Quaternion(0.0f,0.7f,-0.7f,0.0f).eulerAngles;
		CubeSugarIndex[0] = new Quaternion(-0.4f,0.2f,-0.1f,-0.9f).eulerAngles;
		CubeSugarIndex[1] = new Quaternion(0.9f,0.0f,0.0f,0.5f).eulerAngles;
		CubeSugarIndex[2] = new Quaternion(1.0f,0.0f,0.0f,0.3f).eulerAngles;
		CubeSugarMiddle[0] =  new Quaternion(0.7f,0.0f,0.0f,0.7f).eulerAngles;
		// A w of zero describes a half turn, so this entry and CubeSugarThumb[2] each rotate by
		// 180 degrees about their axis.
		CubeSugarMiddle[1] =  new Quaternion(-1.0f,0.0f,0.0f,0.0f).eulerAngles;
		CubeSugarMiddle[2] =  new Quaternion(0.7f,0.0f,0.0f,-0.7f).eulerAngles;
		CubeSugarRing[0] =  new Quaternion(0.7f,0.0f,0.0f,0.7f).eulerAngles;
		CubeSugarRing[1] =  new Quaternion(-1.0f,0.0f,0.0f,0.0f).eulerAngles;
		CubeSugarRing[2] =  new Quaternion(0.7f,0.0f,0.0f,-0.7f).eulerAngles;
		CubeSugarPinky[0] =  new Quaternion(0.7f,0.0f,0.0f,0.7f).eulerAngles;
		CubeSugarPinky[1] =  new Quaternion(-1.0f,0.0f,0.0f,0.0f).eulerAngles;
		CubeSugarPinky[2] =  new Quaternion(0.7f,0.0f,0.0f,-0.7f).eulerAngles;
	}

	/// <summary>
	/// Needs _tMana allocated with MAXLINE entries, _TaskConfig._tConfig holding at least MAXLINE
	/// entries, and MAXLINE of at least 11 for the fixed indexes below; otherwise it throws
	/// IndexOutOfRangeException.
	/// </summary>
	void initialize(){
		for (int i = 0; i < _TaskConfig.MAXLINE; i++) {
			_tMana [i].Task = false;
			_tMana [i].time = 0;
			_tMana [i].Comp = false;
			_tMana [i].TransTime = 0f;
			// Each entry starts with the instruction time taken from its matching configuration
			// line.
			_tMana [i].InstTime = _TaskConfig._tConfig [i].InstructTime;
		}
		// After reset only entry 1 starts with Task set.
		_tMana [1].Task = true;

		// These writes come after the loop, so they replace its zero; moving them before the loop
		// would lose them. Entries 0 and 10 start with 5, and every other entry starts with 0.
		_tMana [0].TransTime =5f;
		_tMana [10].TransTime =5f;

		// Entry 0 ignores its configured instruction time and starts at 0.
		_tMana [0].InstTime = 0f;
	}

	/// <summary>
	/// Order matters: the configuration must be read before the array can be sized, and the array
	/// must exist before initialize writes into it.
	/// </summary>
	void Start () {
		// _tConfigInstance must already be set when Start runs; if it is null, reading MAXLINE on
		// the next line throws NullReferenceException.
		_TaskConfig = TaskConfiguration._tConfigInstance;

		// Replaces any array set in the inspector, so after Start the length always equals
		// MAXLINE.
		_tMana = new taskManager[_TaskConfig.MAXLINE];

		initialize ();
		// Pose data does not depend on the task entries, so this call could run in either order
		// relative to initialize.
		FinishedFingerSet ();
	}

	//インスタンスの参照を削除する
	public void OnDestroy(){
		// The static reference is cleared when the registered object is destroyed, so later lookups
		// see null instead of a destroyed object.
		_RemoveSingletonInstance();
	}
}
