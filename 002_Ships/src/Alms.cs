/*
 * Holds the state that the Alms mediator reads and fills in: settings, layer masks, effect
 * prefabs, sound clips, and a lazily found Energy component on the ship. Velocity vectors are
 * computed by dispatching a value object through a signal that the mediator answers, and the
 * result is then read back from that same object.
 */
using UnityEngine;
using Ships;

/// <summary>
/// 	Ограниченно делает уязвимыми и неуязвимыми корабли противника(Время действия способности - Бесконечно) 
/// </summary>

[RequireComponent(typeof(AlmsMediator))]
public class Alms : Souls.Soul
{
    [HideInInspector]
    public Souls.SoulsSettings.AlmsSettings settings;
    private float _recoveredEnergy = 0;
    public Energy energy
    {
        get
        {
            // Stays null until ship is set and carries an Energy component, and the lookup is
            // retried on every read until one is found.
            if (_energy == null && ship != null)
                _energy = ship.GetComponent<Energy>();
            return _energy;
        }
    }
    private Energy _energy;
    public float recoveredEnergy
    {
        get
        {
            // Computed once as 20% of maxEnergy and cached, with zero meaning "not yet computed".
            // For example, a maxEnergy of 50 gives 10, but a maxEnergy of 0 recomputes on every
            // read.
            if (_recoveredEnergy == 0)
                _recoveredEnergy = energy.maxEnergy * 0.2f;
            return _recoveredEnergy;
        }
    }

    public string foundProjectileName;
    public LayerMask playerLayerMask;
    public LayerMask projectileLayerMask;

    public Signal<GetVelocityVectorVO> GetVelocityVectorSignal = new Signal<GetVelocityVectorVO>();

    public Vector3 GetVelocityVector(float angle, float speed)
    {
        var vo = new GetVelocityVectorVO(angle, speed);
        GetVelocityVectorSignal.Dispatch(vo);
        return vo.result;
    }

    public GameObject _alterHealEffect;
    public GameObject _alterDebuffEffect;
    public GameObject _healHit;

    public AudioClip genesisHealingStart, genesisHealingHit;
}
