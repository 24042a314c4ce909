/*
 * Scrolls the renderer's main texture offset along one axis each frame by deltaTime times the
 * car's current speed times worldOffsetSpeedModifier.
 */
using UnityEngine;

public class TextureOffsetChange : MonoBehaviour {

	public enum Axis
	{
		x,
		y,
		z
	}
	
	protected Material roadMaterial;
	protected Vector2 textureOffset;
	public Axis axis;
	protected int intAxis;
	public float worldOffsetSpeedModifier = .0025f;
	
	protected float baseSpeed = 50f;
	
	protected virtual void Start () 
	{
		// The offset has two axes: z scrolls the second, as y does.
		intAxis = axis == Axis.x ? 0 : 1;
		// Reading renderer.material gives this renderer its own copy of the material.
		roadMaterial = gameObject.renderer.material;
	}
	
	protected virtual void Update () 
	{
		MoveRoad();
	}
	
	private void MoveRoad()
	{
		textureOffset = roadMaterial.mainTextureOffset;
		// Wraps before adding, so 1.003 becomes 0.003; at speed 40 the default modifier scrolls
		// 0.1 per second.
		if(textureOffset[intAxis] > 1f) textureOffset[intAxis] = textureOffset[intAxis] - 1f;
		textureOffset[intAxis] += Time.deltaTime * UserCar.Instance.CurrentSpeed * worldOffsetSpeedModifier;
		roadMaterial.mainTextureOffset = textureOffset;
	}
}
