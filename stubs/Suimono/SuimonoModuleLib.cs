// Stand-in for the Suimono water plug-in's SuimonoModuleLib (the module's shader library): shader1..shader4.
using UnityEngine;

public class SuimonoModuleLib : MonoBehaviour
{
	public Shader shader1;
	public Shader shader2;
	public Shader shader3;
	public Shader shader4;
}
