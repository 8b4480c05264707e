/*
 * Holds the Text that shows a score amount.
 */
using UnityEngine;
using UnityEngine.UI;
public class AddScoreTextEffect : MonoBehaviour {

    public Text score;
}
