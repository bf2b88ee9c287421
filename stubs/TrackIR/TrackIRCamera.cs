// Stand-in for the TrackIR head-tracking plug-in's camera component. The device is absent:
// StartCamera and StopCamera only switch `running`; no head pose is read or applied.
// TrainingButton names TrackIRCamera with no using, so the class is global; StartMenu imports the
// plug-in's namespace TrackIR without using anything from it, so that namespace is declared empty.
using UnityEngine;

namespace TrackIR { }

public class TrackIRCamera : MonoBehaviour
{
    public static TrackIRCamera _TrackIRInstance;

    public bool running { get; private set; }

    void Awake() { _TrackIRInstance = this; }

    public void StartCamera() { running = true; }

    public void StopCamera() { running = false; }
}
