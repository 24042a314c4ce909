/*
 * Cross-fades the vertex colour of two meshes, so sprites needs at least two entries. One mesh
 * eases toward color2 while the other eases toward color1, and once the first comes within 0.05
 * alpha of color2 they swap roles.
 */
using UnityEngine;

public class ColorChange : MonoBehaviour {
	
	public MeshFilter[] sprites;
	private int index;
	private Color nextColor;
	
	public float changeSpeed = 1;
	
	public Color color1 = new Color(1,1,1,.25f);
	public Color color2 = new Color(1,1,1,.75f);
	
	void Start () 
	{
		Util.SetMeshColors(sprites[index].sharedMesh, color1);
		Util.SetMeshColors(sprites[IndexNext()].sharedMesh, color2);
	}
	
	void Update () 
	{
		if(ChangeCondition())
		{
			ChangeIndex();
		}
		else
		{
			LerpColor(sprites[index], color2);
			LerpColor(sprites[IndexNext()], color1);
		}
	}
	
	private void LerpColor(MeshFilter sprite, Color finish)
	{
		// Reads the first vertex colour as the current one; easing by deltaTime times changeSpeed
		// slows as it nears the target.
		nextColor = Color.Lerp(sprite.sharedMesh.colors[0], finish, Time.deltaTime * changeSpeed);
		Util.SetMeshColors(sprite.sharedMesh, nextColor);
	}
	
	private bool ChangeCondition()
	{
		return color2.a - sprites[index].sharedMesh.colors[0].a < .05;
	}
	
	private void ChangeIndex()
	{
		index++;
		index %= 2;
	}
	
	private int IndexNext()
	{
		return (index+1) % 2;	
	}
}
