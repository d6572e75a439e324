// Stand-in for Fungus's View: a camera spot the stage is measured from.
using UnityEngine;

namespace Fungus
{
	public class View : MonoBehaviour
	{
	}
}
