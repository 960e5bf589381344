using UnityEngine;
using UnityEngine.UI;

namespace TDBattle
{
    /// <summary>
    /// The floating damage number over a hit monster; a crit shows larger and in red.
    /// </summary>
    public class BloodNum : MonoBehaviour
    {
        public void SetNum(bool isCrit, string text)
        {
            var label = GetComponentInChildren<Text>(true);
            label.text = text;
            label.color = isCrit ? Color.red : Color.white;
            transform.localScale = isCrit ? Vector3.one * 1.5f : Vector3.one;
        }
    }
}
