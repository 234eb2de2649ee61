/*
 * Extends the base popup with two sliding side panels, a progress slider and a slide duration;
 * StartSlide opens or closes them.
 */
using UnityEngine;
using UnityEngine.UI;

public interface ILoadPopup : IBasePopup
{
    bool Work { get; set; }
    float SlideTime { get; set; }

    RectTransform RightSide { get; set; }
    RectTransform LeftSide { get; set; }
    Slider ProgressBar { get; set; }

    void StartSlide(bool open);
}
