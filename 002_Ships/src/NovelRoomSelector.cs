/*
 * ScriptableObject asset that lists chapters in order. Each chapter names the rooms open in it
 * and, for each room, the Vinoma scene to run and an optional header. RoomsController picks a
 * chapter by using saved progress as the index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class NovelRoomSelector : ScriptableObject
{
    public enum Rooms
    {
        None,
        AliceRoom,
        CaelumRoom,
        Hallway,
        Cantina,
        Lab,
        MillyWorkspace,
        NinjaRoom,
        RichRoom,
        TrainingRoom
    }

    public List<ChapterData> chapters;


    [Serializable]
    public class ChapterData
    {
        public string name;
        public List<RoomData> openRooms;
    }

    [Serializable]
    public class RoomData
    {
        public string additionalString;
        public Rooms room;
        public string vinomaSceneName;
    }
}
