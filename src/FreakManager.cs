/*
 * Each frame reads ControlFreak2 input axes and writes them as integer states into the excavator,
 * mobile crane, crane, mobile tower crane and tower-crane rope.
 */
using UnityEngine;

public class FreakManager : MonoBehaviour
{
    public ExcavatorControl excavator;
    public MobileCran cranControlls;
    public CranController Crane;
    public LogicRopeWithCoil rope;
    public LogicRopeWithCoil ropeTowerCrane;
    public MobileTowerCrane mobilerTowerCrane;
   

    void Update()
    {
        // The int cast truncates toward zero, so for axes in the usual -1 to 1 range a partial
        // tilt such as 0.7 becomes 0 and only full deflection gives 1 or -1.
        excavator.StateBody = (int)ControlFreak2.CF2Input.GetAxis("ExcvatorHor");
        excavator.StateLBow = (int)ControlFreak2.CF2Input.GetAxis("ExcvatorVer");
        excavator.StateArm = (int)ControlFreak2.CF2Input.GetAxis("ArmHandVer");
        excavator.StateHand = (int)ControlFreak2.CF2Input.GetAxis("ArmHandHor");

        cranControlls.StateBody = (int)ControlFreak2.CF2Input.GetAxis("CranBodyHor");
        cranControlls.StateLBow = (int)ControlFreak2.CF2Input.GetAxis("MCraneVer");


        Crane.StateRotatPart = (int)ControlFreak2.CF2Input.GetAxis("SCranRotateHor");
        Crane.StateScroll = (int)ControlFreak2.CF2Input.GetAxis("SCranRotateVer");



        mobilerTowerCrane.StateBody = (int)ControlFreak2.CF2Input.GetAxis("MobilerCranRH");
        mobilerTowerCrane.StateLBow = (int)ControlFreak2.CF2Input.GetAxis("MobilerCraneRV");
        mobilerTowerCrane.StateExtexShrink = (int)ControlFreak2.CF2Input.GetAxis("MobilerCraneLH");
        ropeTowerCrane.myState = (int)ControlFreak2.CF2Input.GetAxis("MobilerCraneLV");
    }
}
