/*
 * A component that only holds inspector references to tutorial settings, the tutorial panel view
 * and novel character positions.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	public TutorialSettings tutorialSettings;
	public TutorialPanelView tutorialPanelView;
	public CharactersNovelPositions characterNovelPositions;
}
