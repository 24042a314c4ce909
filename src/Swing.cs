/*
 * Moves the object back and forth along one axis between its start position plus and minus
 * swingExtent. It eases toward each end and turns back once within 0.05 of it.
 */
using UnityEngine;

public class Swing : StoringMonoBehaviour {
	
	public enum Axis
	{
		x,
		y,
		z
	}
	
	private int direction = 1;
	
	public Axis axis;
	private int intAxis;	
	
	public float swingExtent = 10f;
	public float speed = 1;
	
	private Vector3 startPosition;
	private Vector3 destination;
	
	void Start () 
	{
		intAxis = (int)axis;
		startPosition = transform.position;
		SetDestination();
	}
	
	void Update () 
	{
		if(ChangeCheck())
		{
			ChangeDirection();
		}
		else
		{
			Move();
		}
		
	}
	
	private void ChangeDirection()
	{
		direction = -direction;
		SetDestination();
	}
	
	private void SetDestination()
	{
		destination = startPosition;
		// Example: start x 0 and extent 10 give 10 first, then -10 after a turn.
		destination[intAxis] = startPosition[intAxis] + (direction * swingExtent);
	}
	
	private void Move()
	{
		transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime * speed);
	}
	
	private bool ChangeCheck()
	{		
		Debug.Log(Mathf.Abs(destination[intAxis] - transform.position[intAxis]));
		// The threshold is needed because the easing never quite reaches the destination.
		return Mathf.Abs(destination[intAxis] - transform.position[intAxis]) < .05f;
	}
}
