/*
 * Keeps a UI Text showing the localized string for Key, formatted with Args, and refreshes it when
 * the key, args or language change once the table is loaded. It listens to OnLanguageChanged only
 * while enabled and also runs in edit mode, so the editor shows translated text.
 */
using DrareRia.Locale;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace DrareRia.Locale
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Text))]
    public class Localize : MonoBehaviour
    {
        [HideInInspector, SerializeField]
        string key_;

        [ShowInInspector]
        public string Key
        {
            get => key_;
            set
            {
                // Unchanged keys skip the refresh; Args has no such check.
                if (value == key_) return;
                key_ = value;
                LocalizeIfReady();
            }
        }

        [HideInInspector, SerializeField]
        string[] args_;
        [ShowInInspector, ValidateInput("ValidateArgs", null, InfoMessageType.Error)]
        public string[] Args
        {
            get => args_;
            set
            {
                args_ = value;
                LocalizeIfReady();
            }
        }

        public void Format(string key, string[] args)
        {
            key_ = key;
            args_ = args;
            LocalizeIfReady();
        }

        void LocalizeIfReady()
        {
            if (Localization.Ready)
            {
                OnLocalize();
            }
        }

        void OnEnable()
        {
            Localization.OnLanguageChanged += OnLocalize;
            LocalizeIfReady();
        }

        void OnDisable()
        {
            Localization.OnLanguageChanged -= OnLocalize;
        }

        void OnLocalize()
        {
            var textComp = GetComponent<Text>();
            // Placeholders make gaps visible: an empty key shows [UNKNOWN], and a missing key
            // shows the key in brackets, such as [title].
            if (string.IsNullOrEmpty(Key))
            {
                textComp.text = "[UNKNOWN]";
                return;
            }

            if (!Localization.TryGet(Key, out var value))
            {
                textComp.text = $"[{Key}]";
                return;
            }

            if (Args != null && Args.Length > 0)
            {
                // A format mismatch, such as {1} with one argument, tints the raw string red and
                // logs instead of throwing.
                try
                {
                    value = string.Format(value, Args);
                }
                catch (System.Exception)
                {
                    value = $"<color=red>{value}</color>";
                    Debug.LogError($"[Localize] Format Key={Key} With Args=[{string.Join(", ", Args)}] Failed");
                }
            }
            textComp.text = value;
        }
    }
}
