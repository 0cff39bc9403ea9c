/*
 * Moves its object every frame along one of its own axes, captured at Start, unless the train is
 * paused. It can optionally add the train speed's magnitude, signed like Speed.
 */
using TrainDS;
using UnityEngine;

public class MoveAlongDirection : MonoBehaviour
{
	public Direction Direction;
	public float Speed;
	public bool m_AdaptSpeedAccordingToTrainSpeed = false;

	private Transform m_Transform = null;
	private Vector3 m_Direction;

	// Use this for initialization
	void Start ()
	{
		m_Transform = this.transform;

		switch( Direction )
		{
		case Direction.Right:		m_Direction = this.transform.right;		break;
		case Direction.Up:			m_Direction = this.transform.up;		break;
		case Direction.Forward:		m_Direction = this.transform.forward;	break;
		default:					throw new System.NotImplementedException();
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if( Train.Instance.Pause == false)
		{
			// For example, Speed -2 with Vit 5 gives a factor of -5, so the object moves at -7
			// units per second.
			float l_SpeedFactor = ( m_AdaptSpeedAccordingToTrainSpeed ) ? (Mathf.Sign(Speed) * Mathf.Abs(Train.Instance.Vit)) : 0;
			m_Transform.position += (Speed + l_SpeedFactor) * Time.deltaTime * m_Direction;
		}
	}
}
