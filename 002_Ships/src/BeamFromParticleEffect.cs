/*
 * Draws a jittered beam between two transforms and sweeps the child particle systems back and
 * forth along it. StartMove caches the child lines and particle transforms and starts Move. Move
 * runs each leg for about a third of a second, then restarts itself reversed. Once either endpoint
 * is gone, the object destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeamFromParticleEffect : MonoBehaviour
{

    public float maxVertexDistance;
    public float maxVertexOffset;
    public float minVertexDistance;
    private Transform _firstPoint;
    private LineRenderer[] _partTrails;
    private Transform _secPoint;
    private Transform[] _trailPartSystem;

    /// <summary>
    /// Does nothing unless both transforms exist, and a destroyed Unity object also fails this
    /// test; children are collected once, so ones added later are not animated.
    /// </summary>
    public void StartMove(Transform firstPoint, Transform secPoint)
    {
        if (firstPoint && secPoint)
        {
            _firstPoint = firstPoint;
            _secPoint = secPoint;
            _partTrails = GetComponentsInChildren<LineRenderer>();
            _trailPartSystem = System.Array.ConvertAll(GetComponentsInChildren<ParticleSystem>(), GetTransformFromParticleSystemObjects);
            StartCoroutine(Move(true));
        }
    }
    
    private Transform GetTransformFromParticleSystemObjects(ParticleSystem ps)
    {
        return ps.transform;
    }

    private IEnumerator Move(bool isToSec)
    {
        var time = 0.333f;
        var timeFromStart = 0f;
        Transform startPos;
        Transform endPos;

        if (isToSec)
        {
            startPos = _firstPoint;
            endPos = _secPoint;
        }
        else
        {
            startPos = _secPoint;
            endPos = _firstPoint;
        }

        while (timeFromStart < time)
        {
            if (!startPos || !endPos)
            {
                Destroy(gameObject);
                yield break;
            }

            var startPosition = startPos.position;
            var endPosition = endPos.position;
            
            foreach (var _partTrail in _partTrails)
            {
                var newVertices = new List<Vector3>();
                float mag = (startPosition - endPosition).magnitude;
                // Dividing by the beam length turns world distances into steps of the 0..1 lerp
                // factor: with length 10, min 1 and max 2, each step is 0.1 to 0.2, giving five to
                // ten jittered points.
                var minDist = minVertexDistance / mag;
                var maxDist = maxVertexDistance / mag;
                float scale = 0;
                while (scale < 1)
                {
                    newVertices.Add(new Vector3(Mathf.Lerp(startPosition.x, endPosition.x, scale) + Random.Range(0f, maxVertexDistance),
                        Mathf.Lerp(startPosition.y, endPosition.y, scale) + Random.Range(0f, maxVertexDistance)));
                    scale += Random.Range(minDist, maxDist);
                }
                // The loop exits before placing a point at scale 1, so the exact end is appended
                // here.
                newVertices.Add(endPosition);
                
                var vArr = newVertices.ToArray();

                _partTrail.positionCount = vArr.Length;
                _partTrail.SetPositions(vArr);
            }

            // Progress runs from 0 to just under 1, since elapsed time is added only after this
            // use.
            var i = timeFromStart / time;

            foreach (var t in _trailPartSystem)
            {
                // Only x and y are interpolated; z is set to 0.
                t.transform.position = new Vector3(Mathf.Lerp(startPosition.x, endPosition.x, i),
                    Mathf.Lerp(startPosition.y, endPosition.y, i));
            }

            timeFromStart += Time.deltaTime;
            yield return null;
        }
        // Each leg ends by starting a fresh coroutine for the return leg, so the beam ping-pongs
        // until an endpoint disappears.
        StartCoroutine(Move(!isToSec));
    }
}
