// Stand-in for the Suimono water plug-in's Suimono_flowGenerator (shoreline flow generator): no members are used.
using UnityEngine;

public class Suimono_flowGenerator : MonoBehaviour
{
}
