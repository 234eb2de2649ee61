/*
 * Registers OnActivate on the view's ActivateSignal and marks the view set up; OnActivate's body
 * is empty.
 */
using RoleSystem;
using Ships;

public class Roguelite35EquipmentMediator : Mediator
{
    private ThirtyFive view;
    

    private void Start()
    {
        SetComponent(
            ref view
        );
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
    }
}
