// Stand-in for FTME02_LineRender, the beam script of an effects pack (global namespace): SetLine ties
// the line renderer of the effect (on its object or below) to two transforms, and every frame the line
// runs from the first one's position to the second's, as long as both exist.
using UnityEngine;

public class FTME02_LineRender : MonoBehaviour
{
	Transform m_Start;
	Transform m_End;

	public void SetLine(Transform start, Transform end)
	{
		m_Start = start;
		m_End = end;
		UpdateLine();
	}

	void Update()
	{
		UpdateLine();
	}

	void UpdateLine()
	{
		LineRenderer line = GetComponentInChildren<LineRenderer>(true);
		if (!line || !m_Start || !m_End)
			return;
		line.positionCount = 2;
		line.SetPosition(0, m_Start.position);
		line.SetPosition(1, m_End.position);
	}
}
