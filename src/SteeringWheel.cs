/*
 * Rotates a wheel by the angle the pointer sweeps around its position, springs it back to zero on
 * release, and writes the normalized angle to a CnControls virtual axis each frame. Pointer events
 * only change zAngle and the drag flag, while Update applies the rotation and the axis value.
 */
using UnityEngine;
using CnControls;
using UnityEngine.EventSystems;


public class SteeringWheel : MonoBehaviour ,IPointerUpHandler ,IDragHandler ,IPointerDownHandler
{

	[SerializeField]
	[Range(0f ,360f)]
	private float m_MaxSteerAngle = 180f;
	[SerializeField]
	private float m_BackSpeed = 720;




	private Vector2 savePosition;
	private Vector2 newDir;
	private Vector2 oldDir;
	public float zAngle;
	

	public float dir ;
	
	public string axisName = "Vertical";
	private bool isDraging;

	
	
	private  VirtualAxis valueAxis;
	
	void Start()
	{
		savePosition = transform.position;
	}
	
	void OnEnable ()
	{
		 if(valueAxis==null)
			valueAxis=new VirtualAxis(axisName);
		CnInputManager.RegisterVirtualAxis (valueAxis);

    }

	void Update()
	{
		if(isDraging)
		{
		}
		else
		{

			// Returns at m_BackSpeed degrees per second, so with 720 a full 180 takes 0.25 s.
			zAngle=	Mathf.MoveTowards(zAngle,0,m_BackSpeed*Time.deltaTime);

		}


		transform.eulerAngles=new Vector3(0,0,zAngle);

		dir=zAngle/m_MaxSteerAngle;

		// The sign is flipped so a clockwise turn gives a positive value: zAngle -90 with a
		// maximum of 180 gives dir -0.5 and axis 0.5.
		valueAxis.Value=-dir;

    }
	
	
	public void OnDrag(PointerEventData data)
	{
		savePosition = transform.position;

	    newDir = (data.position - savePosition).normalized;
		zAngle-= GetAngleDir(newDir,oldDir);
		 if (zAngle > m_MaxSteerAngle)
		 {
		 	zAngle= m_MaxSteerAngle;
		 }
		 if (zAngle < -m_MaxSteerAngle)
		 {
		 	zAngle= -m_MaxSteerAngle;
		 }

		oldDir=newDir;

	}
	public void OnPointerUp(PointerEventData data)
	{
		isDraging = false;
	}
	public void OnPointerDown(PointerEventData data)
	{
		oldDir = (data.position - savePosition).normalized;

		isDraging = true;
	}



	
	float GetAngleDir(Vector2 p0,Vector2 p1)
		
	{	
		
		if(p0.x*p1.y-p0.y*p1.x>=0)
		{
			return Vector2.Angle(p0,p1);
		}
			else
		{
			return -Vector2.Angle(p0,p1);
		}
	}

	void OnDisable()
	{
		CnInputManager.UnregisterVirtualAxis (valueAxis);	
	}
	
}
