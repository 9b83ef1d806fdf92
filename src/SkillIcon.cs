/*
 * On start, assigns three preset textures to three materials and gives each the normal shader;
 * both arrays need at least three entries.
 */
using UnityEngine;

public class SkillIcon : MonoBehaviour 
{	
	public Material[] material;
	public Texture[] texture;
	public Shader beforeShaderType;
	
	void Start ()
	{
		material[0].mainTexture = texture[0];
		material[0].shader = beforeShaderType;
		material[1].mainTexture = texture[1];
		material[1].shader = beforeShaderType;
		material[2].mainTexture = texture[2];
		material[2].shader = beforeShaderType;
	}
	// Update is called once per frame
	void Update () {
		
	}
}
