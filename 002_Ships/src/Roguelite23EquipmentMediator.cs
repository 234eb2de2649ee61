/*
 * Once activated, doubles the time of every debuff and every buff-time addition on the ship by
 * changing the passed objects. The debuff handler is added at the top of its signal.
 */
using UnityEngine;
using Ships;

public class Roguelite23EquipmentMediator : Mediator
{
    private TwentyThree view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        var ship = GetComponent<Ship>();
        ship.AddDebuffSignal.AddListenerTop(OnAddDebuff);
        ship.AddBuffTimeSignal.AddListener(OnAddBuffTime);
    }

    private void OnAddBuffTime(AddBuffVO addBuffVO)
    {
        addBuffVO.time *= 2;
    }

    private void OnAddDebuff(AddDebuffVO obj)
    {
        obj.time *= 2;
    }
}
