/*
 * Component that lets a scene GameObject hold a reference to its battle Unit.
 */
using table;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using TDBattle;
using UnityEngine.UI;

namespace TDBattle
{
    public class MonoProperty : MonoBehaviour
    {
        public Unit unit;
    }
}
