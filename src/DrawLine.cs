/*
 * Lets a single touch draw a freehand line. A touch that begins clones the _Target prefab under
 * GARLELIX_Main's AllLineT, and each frame the touch moves appends one point to that clone's
 * LineRenderer. The right mouse button destroys every object tagged DarwLine.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour
{
	[Header("LineRender预制体")]
	public GameObject _Target;

	private GameObject _Clone;

	private LineRenderer _Line;

	private int _Number;

	public static DrawLine instance;

	public bool CanDrawBool = true;

	private float HV;

	private float WV;

	private void Start()
	{
		instance = this;
		// Scales screen coordinates to a 1080 by 2160 reference, so on a 540-pixel-wide screen WV
		// is 2 and x doubles.
		WV = 1080f / Screen.width;
		HV = 2160f / Screen.height;
	}

	private void Update()
	{
		if (CanDrawBool)
		{
			if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
			{
				CreatLineEvent();
			}
			if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Moved)
			{
				DrawLineEvent();
			}
		}
		// This check sits outside the CanDrawBool gate, so clearing still works while drawing is
		// off.
		if (Input.GetMouseButtonDown(1))
		{
			ClearLines();
		}
	}

	private void CreatLineEvent()
	{
		_Clone = UnityEngine.Object.Instantiate(_Target, _Target.transform.position, Quaternion.identity);
		_Clone.transform.parent = GARLELIX_Main.Instance.AllLineT;
		_Line = _Clone.GetComponent<LineRenderer>();
		_Line.startColor = Color.red;
		_Line.endColor = Color.blue;
		_Line.startWidth = 0.1f;
		_Line.endWidth = 0.1f;
		_Number = 0;
	}

	private void DrawLineEvent()
	{
		// _Number is both the point count and, minus one, the index of the new point;
		// CreatLineEvent resets it to 0.
		_Number++;
		_Line.positionCount = _Number;
		Vector3 position = GARLELIX_Main.Instance.LineCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x * WV, Input.mousePosition.y * HV, 1f));
		_Line.SetPosition(_Number - 1, position);
	}

	public void ClearLines()
	{
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("DarwLine"))
		{
			UnityEngine.Object.Destroy(item);
		}
	}
}
