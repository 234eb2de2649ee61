/*
 * Runs the novel popup. On Start it finds its VNovelView and runs the global save action for the
 * Novel screen. sceneMusicInstance returns a new MusicData built from a scene group.
 */
using DG.Tweening;
using I2.Loc;
using Mgl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;

public class VNovelMediator : BasePopupMediator
{
    private VNovelView view;

    public void Start()
    {
        view = GetComponent<VNovelView>();
		GlobalSaveAction.save.Invoke(Screens.Novel);
    }

    public MusicData sceneMusicInstance(SceneGroups name)
    {
        MusicData temp = new MusicData(name);
        return temp;
    }

    
    
}
