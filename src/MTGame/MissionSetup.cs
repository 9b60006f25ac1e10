/*
 * Shows one mission's name, progress and reward whenever it is enabled, reading the mission's
 * current level from SaveData. OnClaim pays the reward only when the saved achievement reaches the
 * target. It then moves the mission to its next level, clears the mission's "Claim" flag, redraws
 * the texts and updates BoardAchivement's coin display.
 */
using UnityEngine;

namespace MTGame
{
    public class MissionSetup : MonoBehaviour
    {
        public int indexMission;
        [SerializeField]
        private TextMesh textName;
        [SerializeField]
        private TextMesh textProgress;
        [SerializeField]
        private TextMesh textReward;

        private void OnEnable()
        {
            SetUp();
        }

        private void SetUp()
        {
            InfoMission infoMission = SaveData.GetInfoMission(indexMission, SaveData.GetLevelMission(indexMission));
            int achivement = SaveData.GetAchivement(indexMission);
            textName.text = infoMission.nameMission;
            // For example, 3 reached of a target of 5 shows "3/5".
            textProgress.text = achivement + "/" + infoMission.achive;
            textReward.text = string.Empty + infoMission.reward;
            if (achivement >= infoMission.achive)
            {
                // An unmet target leaves the flag as it was; only OnClaim sets it back to 0.
                PlayerPrefs.SetInt("Claim" + indexMission, 1);
            }
        }

        public void OnClaim()
        {
            int level = SaveData.GetLevelMission(indexMission);
            InfoMission infoMission = SaveData.GetInfoMission(indexMission, level);
            if (SaveData.GetAchivement(indexMission) >= infoMission.achive)
            {
                SaveData.SetCoin(SaveData.GetCoin() + infoMission.reward);
                SaveData.SaveLevelMission(indexMission, level + 1);
                PlayerPrefs.SetInt("Claim" + indexMission, 0);
                // SetUp now reads the next level's info. If the achievement already meets that
                // target too, the flag is set to 1 again at once.
                SetUp();
                BoardAchivement.instance.ChangeCoin(SaveData.GetCoin());
            }
        }
    }
}
