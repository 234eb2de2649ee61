/*
 * Scene references shared by the novel commands and the room view: text and image targets,
 * prefabs, panels and settings. characters holds the placed character sprites in the order
 * AddPositionCommand adds them, the order that TextCommand.posNum indexes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace VisualNovelXZenvazo
{
    public class VisualNovelManager : MonoBehaviour
    {
        public VisualNovelControllerView controller;

        public Image background;
        public Image portraitCharacter;
        public NewLocaledText nameCharacter;
        public NewLocaledText dialogCharacter;

        public Transform characterPositionsContent;
        public VNovelSettings novelSettings;

        public GameObject buttonPrefab;
        public GameObject characterPrefab;

        public Transform buttonsContent;

        public GameObject textPanel;
        public GameObject buttonsPanel;

        public CharactersNovelPositions characterNovelPositions;

        public List<SpriteRenderer> characters = new List<SpriteRenderer>();
    }
}
