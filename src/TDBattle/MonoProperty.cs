using table;
using UnityEngine;
using unity.common;
using unity.sdk;
using com.tapsdk.antiaddiction.entities;
using util;
using static AttributeType;
using PN;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using net;
using TDBattle;
using UnityEngine.UI;
using TapSDK.Core;
using PN.table;
using Firebase.Analytics;

namespace TDBattle
{
    /// <summary>
    /// Component that links a GameObject back to its battle Unit.
    /// </summary>
    public class MonoProperty : MonoBehaviour
    {
        public Unit unit;
    }
}
