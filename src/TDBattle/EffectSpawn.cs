/*
 * Spawns pooled effects by name at this object's position, optionally parenting them so they move
 * with it. Follow attaches the effect to this transform; Rotate attaches it to the child at
 * "Character/Rotate", found once in Awake, or to this transform if that child is missing, and
 * copies the parent's rotation.
 */
using UnityEngine;

namespace TDBattle
{
    public class EffectSpawn : MonoBehaviour
    {
        enum SpawnType
        {
            None,
            Follow,
            Rotate
        }

        private Transform rotateRoot;

        private void Awake()
        {
            rotateRoot = transform.Find("Character/Rotate");
        }

        public void Spawn(string effectName)
        {
            Spawn(effectName, SpawnType.None);
        }
        
        public void SpawnFollow(string effectName)
        {
            Spawn(effectName, SpawnType.Follow);
        }

        public void SpawnRotate(string effectName)
        {
            Spawn(effectName, SpawnType.Rotate);
        }

        private void Spawn(string effectName, SpawnType type)
        {
            var go = EzPool.TrySpawn(effectName);
            // A failed spawn is only logged.
            if (go == null)
            {
                Debug.Log(effectName + "cant spawn");
                return;
            }

            // Effects are moved onto the battle layer together with all their children.
            Util.SetChildrenLayer(go, BattleLayer.battle);
            var tr = go.transform;
            tr.position = transform.position;

            if (type == SpawnType.Follow)
            {
                tr.SetParent(transform);
                tr.localPosition = Vector3.zero;
                tr.localScale = Vector3.one;
            }
            else if (type == SpawnType.Rotate)
            {
                if (rotateRoot != null)
                {
                    tr.SetParent(rotateRoot);
                    tr.rotation = rotateRoot.rotation;
                }
                else
                {
                    tr.SetParent(transform);
                    tr.rotation = transform.rotation;
                }
                
                // Reset after parenting so the effect sits at the parent's origin with unit scale.
                tr.localPosition = Vector3.zero;
                tr.localScale = Vector3.one;
            }
        }
    }
}
