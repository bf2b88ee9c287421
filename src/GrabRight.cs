/*
 * Mirrors the left-hand grab logic for the right hand. Each Update reads Leap tracking for the
 * hand reporting IsRight, measures thumb-to-finger distances on the R_ fingertip objects, and
 * compares them with per-finger thresholds. Closing any finger below its threshold attempts one
 * grab of targetObject, gated by that object's GrabTriggerRight contact flag; opening every finger
 * releases it. While an object is held, it is placed at the thumb-index midpoint each frame, and
 * its name goes to the shared Database and to the right-hand export slot. Losing the rigged right
 * hand clone releases the hold.
 */
using UnityEngine;
using System.Collections.Generic;
using Leap;

public class GrabRight : GrabMaster
{
    /// <summary>
    /// Created in Start; Update asks it for the current tracking frame on every call.
    /// </summary>
    Controller controller;

    public float confidence;     // 手の出どころを確率で表現したもの：0～1　1に近いほどLeapMotionの認識通り
    public float pinchStrength;  // 指でつまむ、強さ（0～1、大きいほど強くつまんでる）
    public float grabStrength;   // 手を握る、強さ（0～1、大きいほど強く握ってる）

	public Vector3[] fingerPosition = new Vector3[5];   // それぞれの指の先端の位置
	public float[] fingerDistance = new float[5];       // 親指とそれぞれの指の先端との距離（例：fingerDistance[1]＝親指とひとさし指の先端との距離）
    public float[] fingerDistanceThreshold = new float[5];    // 物をつかむための距離のしきい値（しきい値以下になったら物をつかむ）

	public Vector3 grabPosition;       // 親指、ひとさし指のそれぞれの指の先端の中心点
	private Vector3 followPosition;    // 物が追従する位置

	public bool fingerClose;      // 親指といずれかの指の先端の距離がしきい値以下ならtrue

    /// <summary>
    /// Stays true after a grab attempt, successful or not, until the fingers open, which limits
    /// attempts to one per closing.
    /// </summary>
    public bool grabbed;
    /// <summary>
    /// GrabObject reads this field when the fingers close, so it needs to reference an object at
    /// that moment.
    /// </summary>
    public GameObject targetObject;
    /// <summary>
    /// Set by GrabObject and cleared by LetGo; Update moves and reports it while it is non-null.
    /// </summary>
    public GameObject grabbedObject;


    void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        controller = new Controller();

        // Thresholds grow from index (1) to pinky (1.5), since outer fingertips end farther from
        // the thumb when the hand closes.
        fingerDistanceThreshold[1] = 1f;
        fingerDistanceThreshold[2] = 1.1f;
        fingerDistanceThreshold[3] = 1.4f;
        fingerDistanceThreshold[4] = 1.5f;
    }

    void Update()
    {
        // Reset at the start of each frame so that frames without a tracked hand report zero or
        // false.
        fingerClose = false;
        confidence = 0;
        pinchStrength = 0;
        grabStrength = 0;

        // Tracking runs only while the rigged right hand clone exists; without it the hand lets go.
        if (GameObject.Find("RiggedRightHandForVK(Clone)") != null)
        {
            Frame frame = controller.Frame();
            List<Hand> hands = frame.Hands;

            Hand right_hand = null;
            // If more than one hand reports IsRight, the last match is kept.
            for (int h = 0; h < hands.Count; h++)
            {
                // 右手を選ぶ
                if (hands[h].IsRight)
                {
                    right_hand = hands[h];
                }
            }
			// 右手のいろんなしきい値
            if (right_hand != null)
            {
                // These readouts do not feed the grab decision below, which uses fingertip
                // distances only.
                confidence = right_hand.Confidence;
                pinchStrength = right_hand.PinchStrength;
                grabStrength = right_hand.GrabStrength;
            }

            // それぞれの指の先端のゲームオブジェクトはRiggedRightHandに直接付けてあるのでゲームオブジェクトを採ってきて位置を確認する
            fingerPosition[0] = GameObject.Find("R_ThumbEND").transform.position;
			// All five fingertip objects are looked up by name on every frame while the rigged
			// hand exists.
			fingerPosition[1] = GameObject.Find("R_IndexEND").transform.position;
            fingerPosition[2] = GameObject.Find("R_MiddleEND").transform.position;
            fingerPosition[3] = GameObject.Find("R_RingEND").transform.position;
            fingerPosition[4] = GameObject.Find("R_PinkyEND").transform.position;


            // Index 0 is skipped because it holds the thumb, which every distance is measured
            // from.
            for (int i = 1; i <= 4; i++)
            {
                // 親指とそれぞれの指先との距離を測る
                fingerDistance[i] = (fingerPosition[0] - fingerPosition[i]).magnitude;
            }

            // 親指とそれぞれの指の先端の距離を測り、いずれかがしきい値以下なら物を掴んでいる状態
            if (fingerDistance[1] < fingerDistanceThreshold[1] || fingerDistance[2] < fingerDistanceThreshold[2] || fingerDistance[3] < fingerDistanceThreshold[3] || fingerDistance[4] < fingerDistanceThreshold[4])
            {
                // With the default thresholds, a pinky 1.4 from the thumb is enough (1.4 < 1.5),
                // even if the index is far away; exactly 1.5 would not count.
                fingerClose = true;
            }


            //---------------------------------------

            // 親指とひとさし指それぞれの先端の座標を足して2で割る　今の位置で物がずれない（物との接触位置に手を添えたとき、物が動くのを防ぐ）
            grabPosition = new Vector3((fingerPosition[0].x + fingerPosition[1].x) / 2
												, (fingerPosition[0].y + fingerPosition[1].y) / 2
												, (fingerPosition[0].z + fingerPosition[1].z) / 2);

            // Midpoint example: a thumb at (0,1,0) and an index at (0,3,2) give (0,2,1), which the
            // held object snaps to.
            followPosition = grabPosition;

            //---------------------------------------

            if (fingerClose && !grabbed)
            {
                // Runs only on the frame the fingers first close; grabbed prevents repeats until
                // they open again.
                GrabObject(grabPosition);
            }
            else if (!fingerClose && grabbed)
            {
                // Releasing needs every finger over its threshold, since any one close finger
                // keeps fingerClose true.
                LetGo();
            }
            //---------------------------------------

            if (grabbedObject != null)
            {
                // Both hands write _grabbedName; while both hold, the hand whose Update runs last
                // sets its value for the frame, and an empty hand writes "Null" only if the other
                // holds nothing.
                grabbedObject.transform.position = followPosition;
	
				// 物を掴んだ時、どの物を掴んだか確認
				_Database._grabbedName = grabbedObject.name;

				// Right-hand export slot, kept separate from the left one so that simultaneous
				// holds are both recorded.
				_Database._DataExporter.r_grabbed_object = grabbedObject.name;
            }
            else
            {
				// 何も掴んでないとき、つかんでいないことを確認できるもの（ヘルプ表示に「掴んだ ＝ Null」と書ければ何も掴んでない時を確認できる）
                if (GetComponent<GrabLeft>().grabbedObject == null) _Database._grabbedName = "Null";
                // The right export slot is cleared whenever this hand is empty, regardless of the
                // left hand.
                _Database._DataExporter.r_grabbed_object = null;
            }
        }
        else LetGo();
    }

    /// <summary>
    /// The pickup needs a GameObject named after the target plus "Collider" whose GrabTriggerRight
    /// has stay set, and the target must be tagged KitchenStuff. For example, "CubeSugar" checks
    /// "CubeSugarCollider". Otherwise grabbed is still set but nothing is held.
    /// </summary>
    void GrabObject(Vector3 grabPosition)
    {
        grabbed = true;

        string hitObjectName = targetObject.name;
        if ((GameObject.Find(hitObjectName + "Collider").GetComponent<GrabTriggerRight>().stay) && targetObject.tag == "KitchenStuff")
        {
            grabbedObject = targetObject;
        }
    }

    /// <summary>
    /// Also called every frame while the rigged hand clone is missing.
    /// </summary>
    void LetGo()
    {
		//	離すとき自身のフラグを初期化
		// 位置は離したときの位置のままに
        grabbedObject = null;
        grabbed = false;
    }
	
	// 物ごとに掴むしきい値を調整
    void SetFingerDistance(GameObject targetObject)
    {
        // Matches names exactly; unlisted names keep the current thresholds. Milk and WaterPot
        // share the set 1.2/1.4/1.6/1.8, and Filter and GroundCoffee share 1.3/1.5/1.7/1.9.
        if (targetObject.name == "Filter")
        {
            fingerDistanceThreshold[1] = 1.3f;
            fingerDistanceThreshold[2] = 1.5f;
            fingerDistanceThreshold[3] = 1.7f;
            fingerDistanceThreshold[4] = 1.9f;
        }
        else if (targetObject.name == "CoffeePot")
        {
            fingerDistanceThreshold[1] = 1.5f;
            fingerDistanceThreshold[2] = 1.8f;
            fingerDistanceThreshold[3] = 2f;
            fingerDistanceThreshold[4] = 2.2f;
        }
        else if (targetObject.name == "GroundCoffee")
        {
            fingerDistanceThreshold[1] = 1.3f;
            fingerDistanceThreshold[2] = 1.5f;
            fingerDistanceThreshold[3] = 1.7f;
            fingerDistanceThreshold[4] = 1.9f;
        }
        else if (targetObject.name == "Milk")
        {
            fingerDistanceThreshold[1] = 1.2f;
            fingerDistanceThreshold[2] = 1.4f;
            fingerDistanceThreshold[3] = 1.6f;
            fingerDistanceThreshold[4] = 1.8f;
        }
        else if (targetObject.name == "WaterPot")
        {
            fingerDistanceThreshold[1] = 1.2f;
            fingerDistanceThreshold[2] = 1.4f;
            fingerDistanceThreshold[3] = 1.6f;
            fingerDistanceThreshold[4] = 1.8f;
        }
        else if (targetObject.name == "CubeSugar")
        {
            fingerDistanceThreshold[1] = 1f;
            fingerDistanceThreshold[2] = 1.2f;
            fingerDistanceThreshold[3] = 1.4f;
            fingerDistanceThreshold[4] = 1.6f;
        }
    }
}
