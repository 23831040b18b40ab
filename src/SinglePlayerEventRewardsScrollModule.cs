/*
 * Lists only the chain's stages that carry a special reward, filling the templates in order and
 * hiding the unused ones. Each row gets its stage's own index, not its row position, and is marked
 * earned from the saved stageIndex.
 */
using UnityEngine;


public class SinglePlayerEventRewardsScrollModule : MonoBehaviour
{
    [SerializeField] private SinglePlayerEventRewardsByCombat[] templates;

    public void Initialize(SerializableLiveEvent liveEvent)
    {
        int index = 0;

        SerializableChainedMatch chain = liveEvent.GetChainedMatch();
        LiveEventData data = GameFSM.gameData.GetLiveEventData(liveEvent.GetEventDataID());

        for (int i = 0; i < chain.stages.Length; i++)
        {
            if (!chain.stages[i].hasSpecialReward)
                continue;

            // A reward counts as earned once the current stageIndex has passed its stage.
            bool isEarned = data.stageIndex > i;
            // Special rewards on stages 1 and 4 fill templates 0 and 1, titled as combats 2 and 5.
            templates[index].gameObject.SetActive(true);
            templates[index].Initialize(chain.stages[i].specialReward, i, isEarned);

            index++;
        }

        for (int i = index; i < templates.Length; i++)
        {
            templates[i].gameObject.SetActive(false);
        }
    }
}
