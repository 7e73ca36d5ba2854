/*
 * Binds the level's goals to the GoalUI slots found among its children when the intro starts. Each
 * frame it then checks that every slot reports complete and that the grid's CountPainted is zero,
 * and if both hold it calls the level's onComplete.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoalsManager : MonoBehaviour
{
    private List<GoalUI> goals;
    private LevelController levelController = null;

    public int goalCount = 0;

    private void onIntroStart(IngameUIController controller)
    {
        levelController = controller.LevelController;
        goals = new List<GoalUI>();

        goals.AddRange(GetComponentsInChildren<GoalUI>());

        M3GameLevel currentLevel = levelController.m_CurrentLevel;
        // With fewer slots than goals, setup stops here and no slot gets SetGoal.
        if (goals.Count < currentLevel.Goals.Length)
        {
            Debug.LogError("There are too many goals set in the Level data");
            return;
        }
        goalCount = currentLevel.Goals.Length;
        for (int goalUIIndex = 0; goalUIIndex < goals.Count; goalUIIndex++)
        {
            // Slots past the last goal get null, which hides them; e.g. 3 slots and 2 goals leave
            // slot 2 hidden.
            M3GameLevel.GoalData goalData = goalUIIndex < currentLevel.Goals.Length ? currentLevel.Goals[goalUIIndex] : null;
            goals[goalUIIndex].SetGoal(goalData);
        }


        if (goalCount == 1)
        {

            Vector3 position = goals[0].transform.localPosition;
            position.x = 75;
            goals[0].transform.localPosition = position;
        }

    }


    private void Update()
    {
        bool allGoalsComplete = true;
        foreach (GoalUI goalUI in goals)
        {
            if (!goalUI.IsComplete)
                allGoalsComplete = false;
        }

        if (allGoalsComplete && levelController.m_CurrentLevel.Grid.CountPainted() == 0)
        {
            levelController.m_CurrentLevel.onComplete();
        }
    }
}
