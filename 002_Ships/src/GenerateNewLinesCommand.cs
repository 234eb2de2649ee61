using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;

public class GenerateNewLinesCommand
{
    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");
        var id = 0;
        var redundantLines = new List<RogueliteLineView>();
        foreach (var data in Roguelite.Manager.controller.pointNodes.Keys)
        {
            if (data == null) continue;
            foreach (var data2 in Roguelite.Manager.controller.pointNodes.Keys)
            {
                if (data == null) break;
                if (data2 == null) break;
                // Same-line pairs are added from both sides, so two points on one line get a line
                // in each direction. The break below assumes the keys come in ascending line
                // order, so the scan ends at the first point more than one line ahead.
                if ((data != data2 && data.line == data2.line) || (data.line + 1 == data2.line))
                {
                    Roguelite.Manager.controller.pointNodes[data].Add(data2);
                }
                else if (data.line + 1 < data2.line)
                {
                    break;
                }
            }
            foreach (var value in Roguelite.Manager.controller.pointNodes[data])
            {
                var distance = Vector2.Distance(data.transform.position, value.transform.position);
                var newLine =
                        Object.Instantiate(Roguelite.Manager.controller.linePrefab.gameObject,
                            data.transform.position, Quaternion.identity, data.transform).GetComponent<RogueliteLineView>();
                newLine.startPoint = data;
                newLine.endPoint = value;
                newLine.id = id++;
                // The sprite child is shifted back by half the distance along local x and
                // stretched to the full distance, so after the rotation below it spans from the
                // start point to the end point.
                newLine.spriteRenderer.transform.localPosition = new Vector3(-(distance / 2), 0, 0);
                newLine.spriteRenderer.transform.localScale = new Vector3(distance, 1, 1);

                var emission = newLine.ps.emission;
                emission.enabled = true;
                // Five particles per unit of length, with a floor of 20: a distance of 3 gives 15,
                // which is raised to 20; a distance of 6 gives 30.
                var rate = (int)(distance / 2 * 10);
                emission.rateOverTime = rate < 20 ? 20 : rate;

                // Vector2.Angle is unsigned, so the sign is chosen by whether the end lies above
                // the sprite. Example: an end straight to the right gives angle 0 and a rotation
                // of -180, which turns the backward offset toward the end.
                var angle = Vector2.Angle(Vector2.right, value.transform.position - newLine.transform.position);
                newLine.transform.eulerAngles = new Vector3(0, 0,
                    newLine.spriteRenderer.transform.position.y < value.transform.position.y ? (angle - 180) : (-angle - 180));
                data.lines.Add(newLine);
                value.lines.Add(newLine);
                redundantLines.Add(newLine);
            }
        }
        foreach (var data in Roguelite.Manager.controller.pointNodes.Keys)
        {
            for (var i = 0; i < data.lines.Count; i++)
            {
                if (data.lines[i].gameObject.activeSelf)
                {
                    var collisions = Physics2D.BoxCastAll(data.lines[i].spriteRenderer.transform.position, new Vector2(data.lines[i].spriteRenderer.transform.localScale.x - 0.5f, data.lines[i].boxCollider.size.y), data.lines[i].transform.eulerAngles.z, Vector2.zero);
                    foreach (var value in collisions)
                    {
                        // Hits are mapped to their parent line view, and lines that share a start
                        // point are ignored. Of two crossing lines, the longer one is hidden and
                        // dropped from the random-removal candidates.
                        if (value.transform.parent.GetComponent<RogueliteLineView>() is var line && line && line != data.lines[i] && line.startPoint != data.lines[i].startPoint)
                        {
                            if (data.lines[i].spriteRenderer.transform.localScale.x > line.spriteRenderer.transform.localScale.x)
                            {
                                data.lines[i].gameObject.SetActive(false);
                                redundantLines.Remove(data.lines[i]);
                            }
                            else
                            {
                                line.gameObject.SetActive(false);
                                redundantLines.Remove(line);
                            }
                        }
                    }
                }
            }
        }
        foreach (var data in Roguelite.Manager.controller.pointNodes.Keys)
        {
            var removeableIndices = new List<int>();
            // Indices are gathered from the end, so removing them in that order never shifts an
            // index still waiting to be removed.
            for (var i = data.lines.Count - 1; i >= 0; i--)
            {
                if (!data.lines[i].gameObject.activeSelf)
                {
                    removeableIndices.Add(i);
                }
            }
            foreach (var index in removeableIndices)
            {
                data.lines.RemoveAt(index);
            }
        }
        foreach (var data in redundantLines)
        {
            if (data.startPoint.lines.Count > 2 && data.endPoint.lines.Count > 2 && Random.Range(0, 100) < 25 && CheckPath(data) && !data.blockLine)
            {
                data.startPoint.lines.Remove(data);
                data.endPoint.lines.Remove(data);
                data.gameObject.SetActive(false);
            }
        }
        foreach (var data in Roguelite.Manager.controller.pointNodes.Keys)
        {
            for (var i = 0; i < data.lines.Count; i++)
            {
                data.lines[i].boxCollider.enabled = false;
            }
        }
        Roguelite.SavePointsSignal.Dispatch(true);
    }

    private bool CheckPath(RogueliteLineView line)
    {
        var maxCount = 0;
        foreach(var data in Roguelite.Manager.controller.pointNodes.Keys)
        {
            foreach(var l in data.lines)
            {
                if (l.gameObject.GetInstanceID() != line.gameObject.GetInstanceID())
                {
                    if(l.startPoint.line > maxCount && l.endPoint.line == maxCount)
                    {
                        maxCount = l.startPoint.line;
                    }
                    else if(l.endPoint.line > maxCount && l.startPoint.line == maxCount)
                    {
                        maxCount = l.endPoint.line;
                    }
                }
            }
        }
        if (maxCount == 8)
        {
            return true;
        }
        else
        {
            line.blockLine = true;
            return false;
        }
    }
}
