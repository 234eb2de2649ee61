/*
 * Shows an achievement popup by filling the description view with the icon, header and text,
 * placing it just off the left edge of the screen, sliding it right in fixed-update steps, waiting
 * three seconds and then hiding it. Execute only starts the IExecute coroutine on Common.mono.
 * IExecute assigns the two RectTransform fields, and StartAchievement reads them, so the slide
 * must not run before that assignment.
 */
using Achievements;
using UnityEngine;
public class DoneAchievementCommand
{
    public void Execute(AchievementsDoneVO achievementsDoneVO)
    {
        Common.mono.StartCoroutine(IExecute(achievementsDoneVO));
    }

    RectTransform transform;
    RectTransform parentTransform;

    System.Collections.IEnumerator IExecute(AchievementsDoneVO achievementsDoneVO)
    {
        Debug.Log("Done achievement");
     
        Common.manager.AchievementsDescriptionView.Show();
        Common.manager.AchievementsDescriptionView.SetAchievements(achievementsDoneVO.icon, achievementsDoneVO.headerText, achievementsDoneVO.descriptionText);
      
        parentTransform = Common.manager.AchievementsDescriptionView.GetComponent<RectTransform>();

        transform = Common.manager.AchievementsDescriptionView.transform.GetChild(0).GetComponent<RectTransform>();

        // The screen point's x is minus the child's rect width, so the view starts to the left of
        // the visible screen area.
        Common.manager.AchievementsDescriptionView.transform.position = Camera.main.ScreenToWorldPoint(new Vector2(-transform.rect.width, transform.rect.height));
        // The two-argument Vector3 sets z to 0, discarding the camera depth that
        // ScreenToWorldPoint put into z.
        Common.manager.AchievementsDescriptionView.transform.position = new Vector3(Common.manager.AchievementsDescriptionView.transform.position.x, Common.manager.AchievementsDescriptionView.transform.position.y);

        // Yielding the nested coroutine makes the three-second wait start only after the slide
        // ends.
        yield return(Common.mono.StartCoroutine(StartAchievement()));
        yield return new WaitForSeconds(3);
        Common.manager.AchievementsDescriptionView.Hide();
    }
    System.Collections.IEnumerator StartAchievement()
    {
        // The counter drops by 0.1 per fixed step, so a width of 5 allows at most 50 steps; the
        // loop also stops once the view's x reaches the world x of the screen's left edge.
        float current = transform.rect.width;
        float stepCount = 0.1f;
        do
        {
            yield return new WaitForFixedUpdate();
            Common.manager.AchievementsDescriptionView.transform.position += new Vector3(stepCount, 0f, 0f);
            current -= stepCount;
        } while (!(current <= 0 || Camera.main.ScreenToWorldPoint(Vector2.zero).x <= Common.manager.AchievementsDescriptionView.transform.position.x));
    } 
}
