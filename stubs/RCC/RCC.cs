// Stand-in for the car controller package (RCC), which cannot be had here: only the members the
// game's scripts use. Driving itself is not simulated; the state they set and read is real.
using System.Collections;
using UnityEngine;

public class RCC_Settings
{
	static RCC_Settings settings;

	public enum ControllerType { Keyboard, Mobile }

	public ControllerType controllerType;

	public static RCC_Settings instance { get { return settings ?? (settings = new RCC_Settings()); } }
}

public class RCC_WheelCollider : MonoBehaviour
{
	public WheelCollider wheelCollider { get { return GetComponent<WheelCollider>(); } }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool isFlying;
	public bool NGear;
	public bool semiAutomaticGear;
	/// <summary>The engaged gear: -1 reverse, 0 first.</summary>
	public int currentGear;
	public RCC_WheelCollider RearLeftWheelCollider;
	public RCC_WheelCollider RearRightWheelCollider;

	IEnumerator ChangingGear(int gear)
	{
		currentGear = gear;
		yield break;
	}
}

public class RCC_MobileButtons : MonoBehaviour
{
	public bool isflying;
}

public class RCC_TruckTrailer : MonoBehaviour
{
	public bool Connected { get; private set; }

	public void StartM()
	{
		Connected = true;
	}
}
