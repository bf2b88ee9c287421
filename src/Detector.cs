/*
 * Looks up scene objects and their scripts by name and stores the references in the shared
 * Database instance, where other scripts read them. Start fills in the fixed scene objects and
 * then the component scripts. Extra ghost-avatar objects are looked up only when StartMenu.SFLAG
 * is 2, the value set by the Training button. Update keeps polling for the avatar clone until it
 * is found. It also re-detects which hand is present on every frame and writes "R", "L" or "Null"
 * into HandGet. _FindScript reads _Sub2Arm, which _FindObject sets, so _FindObject must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;							// Needed for the List type
using Leap.Unity;
using System.Runtime.CompilerServices;

public class Detector : MonoBehaviour {
	/// <summary>
	/// Awake replaces any inspector value with the static Database instance, so every Detector
	/// writes into the same shared store.
	/// </summary>
	public Database _Database;
	/// <summary>
	/// Stays false until _FindAvatar succeeds, after which Update stops searching for the avatar.
	/// </summary>
	bool AvatarGet;

	protected void Awake() {
		_Database = Database._DatabaseInstance;
	}

    /// <summary>
    /// The right hand is checked first, so if both RigidRoundHand_R and RigidRoundHand_L exist, the
    /// right hand wins. Finger names follow side letter + finger digit + joint digit, so "R12"
    /// fills index[2]. The finger arrays must already hold at least three slots. Because Update
    /// calls this every frame, all these Find lookups repeat every frame.
    /// </summary>
    string _FindHand() {
		if(GameObject.Find ("RigidRoundHand_R") != null){
			// With VR enabled, both hands use the same HandControllerVR object instead of a
			// per-side controller.
			if(_Database.VREnabled) {
				_Database._Hand = GameObject.Find ("HandControllerVR");
			} else {
		        _Database._Hand = GameObject.Find("RightHandController");
			}
	        // Taking .transform of a failed Find throws a NullReferenceException, so palm_R must
	        // exist whenever RigidRoundHand_R does.
	        _Database._Arm = GameObject.Find("palm_R").transform;
			_Database._RiggedHand = GameObject.Find ("RigidRoundHand_R").GetComponent<RigidHand>();

			// 右手用手指
			_Database.thumb[0] = GameObject.Find("R00");
			_Database.thumb[1] = GameObject.Find("R01");
			_Database.thumb[2] = GameObject.Find("R02");
			_Database.index[0] = GameObject.Find("R10");
			_Database.index[1] = GameObject.Find("R11");
			_Database.index[2] = GameObject.Find("R12");
			_Database.middle[0] = GameObject.Find("R20");
			_Database.middle[1] = GameObject.Find("R21");
			_Database.middle[2] = GameObject.Find("R22");
			_Database.ring[0] = GameObject.Find("R30");
			_Database.ring[1] = GameObject.Find("R31");
			_Database.ring[2] = GameObject.Find("R32");
			_Database.pinky[0] = GameObject.Find("R40");
			_Database.pinky[1] = GameObject.Find("R41");
			_Database.pinky[2] = GameObject.Find("R42");
	        return "R";
		} else if(GameObject.Find ("RigidRoundHand_L") != null) {
			if(_Database.VREnabled) {
				_Database._Hand = GameObject.Find ("HandControllerVR");
			} else {
				_Database._Hand = GameObject.Find("LeftHandController");
			}
	        _Database._Arm = GameObject.Find("palm_L").transform;
			_Database._RiggedHand = GameObject.Find ("RigidRoundHand_L").GetComponent<RigidHand>();
			
			// 左手用手指
			_Database.thumb[0] = GameObject.Find("L00");
			_Database.thumb[1] = GameObject.Find("L01");
			_Database.thumb[2] = GameObject.Find("L02");
			_Database.index[0] = GameObject.Find("L10");
			_Database.index[1] = GameObject.Find("L11");
			_Database.index[2] = GameObject.Find("L12");
			_Database.middle[0] = GameObject.Find("L20");
			_Database.middle[1] = GameObject.Find("L21");
			_Database.middle[2] = GameObject.Find("L22");
			_Database.ring[0] = GameObject.Find("L30");
			_Database.ring[1] = GameObject.Find("L31");
			_Database.ring[2] = GameObject.Find("L32");
			_Database.pinky[0] = GameObject.Find("L40");
			_Database.pinky[1] = GameObject.Find("L41");
			_Database.pinky[2] = GameObject.Find("L42");
			return "L";
		} else {
			// Nothing in Database is cleared here, so the references from the last frame a hand
			// was seen stay in place.
			return "Null";
		}
	}
	
	/// <summary>
	/// Each .transform dereference throws if its named object is missing. Because this is called
	/// from Start, such a throw skips the remaining lookups and _FindScript.
	/// </summary>
	void _FindObject() {
		// 対象物体
		_Database._Target = GameObject.Find ("Target").transform;

		// カメラ
		_Database._Camera = GameObject.Find ("Main Camera").transform;

		///// 1st Training /////
		// コーヒーカップ
		_Database._Cup = GameObject.Find("tasse").transform;
		// コーヒーメーカー
		_Database._CoffeeMaker = GameObject.Find ("CoffeePotTarget").transform;
		// コーヒーメーカーの蓋
		_Database._FilterDoor = GameObject.Find ("FilterDoor").transform;
		// コーヒーメーカーの蓋(コーヒーメーカーと作りが違う)
		_Database._MakerCap = GameObject.Find ("capot_cafetiere").transform;
		// 青ボタン
		_Database._BlueButton = GameObject.Find ("BlueButton").transform;
		// 赤ボタン
		_Database._RedButton = GameObject.Find ("RedButton").transform;
		// 砂糖入れ
		_Database._Sugarpot = GameObject.Find ("Sugarpot").transform;
		///// 2nd Training /////
		// コーヒーカップのコーヒー
		_Database._CupContent = GameObject.Find ("CupContent").transform;
		// フィルタ
		_Database._Filter = GameObject.Find ("Filter").transform;
		// コーヒー豆
		_Database._CoffeeBean = GameObject.Find ("coffeeBean").transform;
		// グラインダーから出た挽いたコーヒー豆
		_Database._GroundCoffee = GameObject.Find ("GroundCoffee").transform;
		// 水入れ
		_Database._WaterPot = GameObject.Find ("WaterPot").transform;
		///// 3rd Training /////
		// コーヒーメーカーのコーヒー
		_Database._CoffeePot = GameObject.Find ("CoffeePot").transform;
		// 角砂糖
		_Database._CubeSugar = GameObject.Find ("CubeSugar").transform;
		// ミルク
		_Database._Milk = GameObject.Find ("Milk").transform;

		//------------------------------------------------------------------------------
		if (StartMenu.SFLAG == 2) {
			// メインカメラに追従するカメラ
			_Database._SubCamera = GameObject.Find ("Sub Camera").transform;

			// This block runs only in SFLAG 2 mode, so in other modes the ghost-avatar fields keep
			// whatever Database already holds.
			_Database._Balloon = GameObject.Find ("Balloon").transform;
			// ゴーストアバタのオブジェクト情報
			_Database._Sub2Hand = GameObject.Find("Sub2RiggedRightHandForVK");
			_Database._Sub2Root = GameObject.Find ("Sub2Root");
			_Database._Sub2Arm = GameObject.Find ("Sub2RArm");

			// 右手用手指
			_Database.thumb[0] = GameObject.Find("R00");
			// These right-hand finger slots are overwritten by _FindHand on every frame a hand is
			// found, with the L names when only a left hand is present.
			_Database.thumb[1] = GameObject.Find("R01");
			_Database.thumb[2] = GameObject.Find("R02");
			_Database.index[0] = GameObject.Find("R10");
			_Database.index[1] = GameObject.Find("R11");
			_Database.index[2] = GameObject.Find("R12");
			_Database.middle[0] = GameObject.Find("R20");
			_Database.middle[1] = GameObject.Find("R21");
			_Database.middle[2] = GameObject.Find("R22");
			_Database.ring[0] = GameObject.Find("R30");
			_Database.ring[1] = GameObject.Find("R31");
			_Database.ring[2] = GameObject.Find("R32");
			_Database.pinky[0] = GameObject.Find("R40");
			_Database.pinky[1] = GameObject.Find("R41");
			_Database.pinky[2] = GameObject.Find("R42");

			// ゴーストアバタ用手指
			_Database.Sub2_thumb[0] = GameObject.Find("Sub2R00");
			_Database.Sub2_thumb[1] = GameObject.Find("Sub2R01");
			_Database.Sub2_thumb[2] = GameObject.Find("Sub2R02");
			_Database.Sub2_index[0] = GameObject.Find("Sub2R10");
			_Database.Sub2_index[1] = GameObject.Find("Sub2R11");
			_Database.Sub2_index[2] = GameObject.Find("Sub2R12");
			_Database.Sub2_middle[0] = GameObject.Find("Sub2R20");
			_Database.Sub2_middle[1] = GameObject.Find("Sub2R21");
			_Database.Sub2_middle[2] = GameObject.Find("Sub2R22");
			_Database.Sub2_ring[0] = GameObject.Find("Sub2R30");
			_Database.Sub2_ring[1] = GameObject.Find("Sub2R31");
			_Database.Sub2_ring[2] = GameObject.Find("Sub2R32");
			_Database.Sub2_pinky[0] = GameObject.Find("Sub2R40");
			_Database.Sub2_pinky[1] = GameObject.Find("Sub2R41");
			_Database.Sub2_pinky[2] = GameObject.Find("Sub2R42");

			// ゴーストアバタのオブジェクト情報
			_Database._Sub2CoffeePot = GameObject.Find ("Sub2CoffeePot");
			// The ghost-avatar objects are stored as GameObjects without a .transform call, so a
			// missing one is left null here instead of throwing.
			_Database._Sub2Filter = GameObject.Find ("Sub2Filter");
			_Database._Sub2GroundCoffee = GameObject.Find ("Sub2GroundCoffee");
			_Database._Sub2Milk = GameObject.Find ("Sub2Milk");
			_Database._Sub2WaterPot = GameObject.Find ("Sub2WaterPot");
			_Database._Sub2CubeSugar = GameObject.Find ("Sub2CubeSugar");
		}
	}

	/// <summary>
	/// Each controller and its matching view are taken from the same GameObject. A missing object
	/// throws, while a missing component leaves that field null.
	/// </summary>
	void _FindScript() {
		// プレイヤーのスクリプト
		_Database._ReactionCtr = GameObject.Find ("TaskManager").GetComponent<ReactionController> ();
		_Database._BlueButtonCtr = GameObject.Find ("BlueButton").GetComponent<BluebuttonController>();
		_Database._CoffeePotCtr = GameObject.Find ("CoffeePot").GetComponent<CoffeePotController>();
		_Database._FilterCtr = GameObject.Find ("Filter").GetComponent<FilterController>();
		_Database._GroundCoffeeCtr = GameObject.Find ("GroundCoffee").GetComponent<GroundCoffeeController>();
		_Database._MilkCtr = GameObject.Find ("Milk").GetComponent<MilkController>();
		_Database._RedButtonCtr = GameObject.Find ("RedButton").GetComponent<RedbuttonController>();
		_Database._SugarCtr = GameObject.Find ("CubeSugar").GetComponent<SugarController>();
		_Database._WaterPotCtr = GameObject.Find ("WaterPot").GetComponent<WaterPotController>();

		// ゴーストアバタのスクリプト
		_Database._ReactionView = GameObject.Find ("TaskManager").GetComponent<ReactionView> ();
		_Database._BlueButtonView = GameObject.Find ("BlueButton").GetComponent<BluebuttonView>();
		_Database._CoffeePotView = GameObject.Find ("CoffeePot").GetComponent<CoffeePotView>();
		_Database._FilterView = GameObject.Find ("Filter").GetComponent<FilterView>();
		_Database._GroundCoffeeView = GameObject.Find ("GroundCoffee").GetComponent<GroundCoffeeView>();
		_Database._MilkView = GameObject.Find ("Milk").GetComponent<MilkView>();
		_Database._RedButtonView = GameObject.Find ("RedButton").GetComponent<RedbuttonView>();
		_Database._SugarView = GameObject.Find ("CubeSugar").GetComponent<SugarView>();
		_Database._WaterPotView = GameObject.Find ("WaterPot").GetComponent<WaterPotView>();

		// ゴーストアバタの動作を管理するスクリプト
		_Database._TaskManager = GameObject.Find ("TaskManager").GetComponent<TaskManager>();

		// ゴーストアバタを呼び出すスクリプト
		_Database._TrainingButton = GameObject.Find ("Main Camera").GetComponent<TrainingButton>();

		_Database._TargetControl = GameObject.Find ("Target").GetComponent<TargetControl>();

		// データ記録スクリプト
		_Database._DataExporter = GameObject.Find ("DataExporter").GetComponent<DataExporter>();

		// _Sub2Arm comes from the SFLAG 2 block of _FindObject, so this lookup depends on that
		// block having run first.
		if (StartMenu.SFLAG == 2) {
			// カメラ制御スクリプト
			_Database._SmoothFollow = GameObject.Find ("Sub Camera").GetComponent<SmoothFollow>();
			// ゴーストアバタのスクリプト
			_Database._Sub2HandScript = _Database._Sub2Arm.GetComponent<Sub2Hand> ();
			// GameObject.Find returns only active objects, so the ghost hand must be found before
			// it is deactivated here, as _FindObject does.
			_Database._Sub2Hand.SetActive (false);
		}
	}

    /// <summary>
    /// The avatar is an instantiated clone that may appear after Start, so Update polls this until
    /// it returns true. Once the clone exists, the "Alice" object must exist too, or .transform
    /// throws.
    /// </summary>
    bool _FindAvatar() {
		if(GameObject.Find ("ALICE(Clone)") != null) {
			// アバタのオブジェクト情報
			_Database._Avatar = GameObject.Find ("ALICE(Clone)").transform;
			_Database._Alice = GameObject.Find ("Alice").transform;
			// アバタのスクリプト
			_Database._AvatarDecisionMarking = GameObject.Find ("ALICE(Clone)").GetComponent<AvatarDecisionMarking>();
			_Database._AvatarMotionMarking = GameObject.Find ("ALICE(Clone)").GetComponent<AvatarMotionMarking>();
			_Database._AvatarSounds = GameObject.Find ("ALICE(Clone)").GetComponent<AvatarSounds>();
			_Database._AvatarWords = GameObject.Find ("ALICE(Clone)").GetComponent<AvatarWords>();
			// アバタの姿勢操作スクリプト
			_Database._AvatarDir = GameObject.Find ("Alice").GetComponent<AvatarDirection>();
			_Database._AvatarErrorLess = GameObject.Find ("Alice").GetComponent<AvatarErrorLess>();
			// そのほかのスクリプト
			_Database._animator = GameObject.Find("Alice").GetComponent<Animator>();
			_Database._agent = GameObject.Find("ALICE(Clone)").GetComponent<UnityEngine.AI.NavMeshAgent>();
			return true;
		}
		return false;
    }

	/// <summary>
	/// _FindObject must run before _FindScript, because _FindScript uses the _Sub2Arm and _Sub2Hand
	/// references set there.
	/// </summary>
	void Start() {
		_FindObject();
		_FindScript();
		AvatarGet = false;
	}

    void Update() {
		if(!AvatarGet){
			AvatarGet = _FindAvatar();
		}
		// HandGet is recomputed every frame, so switching hands mid-session updates the finger
		// references on the next frame.
		_Database.HandGet = _FindHand();
    }
}
