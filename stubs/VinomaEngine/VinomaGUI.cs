// Stand-in for VinomaEngine.VinomaGUI, the root of the novel's interface (the game finds it and
// destroys it with the novel). The dialogue controller shows the lines and choices in the texts the
// scene wires to it; this root holds nothing of its own.
using UnityEngine;

namespace VinomaEngine
{
	public class VinomaGUI : MonoBehaviour
	{
	}
}
