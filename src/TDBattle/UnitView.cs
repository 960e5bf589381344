/*
 * MonoBehaviour that presents a Unit. It caches the Animation component and a tilted "Character"
 * child with its "Character/Rotate" pivot. It plays animations with crossfades that return to
 * "stand" after action clips, and turns the pivot toward positions with a DOTween rotation. It
 * flashes or tints only renderers using the TD/Diffuse shader, and finds or creates attach points
 * at center, foot and head heights taken from the unit's model definition. The static shader
 * property ids are filled by Initiallize and used by the material calls.
 */
using System;
using DG.Tweening;
using UnityEngine;
using DG.Tweening.Plugins.Options;
using table;

namespace TDBattle
{
    public class UnitView : MonoBehaviour
    {
        /// <summary>
        /// Renderers with any other shader are skipped by BlinkOneColor and SetColor.
        /// </summary>
        const string TD_SHADER_NAME = "TD/Diffuse";
        public Unit unit;

        /// <summary>
        /// shader property id
        /// </summary>
        /// <value>The high light.</value>
        public static int _HighLight {
            get;
            private set;
        }

        public static int _Color {
            get;
            private set;
        }

        public static int _Gray {
            get;
            private set;
        }

        public static int _TintColor
        {
            get;
            private set;
        }

        Animation anim;
        Transform rotate;

        static bool initialized;

        Transform centerPoint;
        Transform headPoint;
        Transform footPoint;

        /// <summary>
        /// Must run before BlinkOneColor or SetColor, which pass these ids to the materials.
        /// </summary>
        public static void Initiallize()
        {
            if (initialized)
            {
                return;
            }

            _HighLight = Shader.PropertyToID("_HighLight");
            _Color = Shader.PropertyToID("_Color");
            _Gray = Shader.PropertyToID("_Gray");
            _TintColor = Shader.PropertyToID("_TintColor");
        }

        void Awake()
        {
            anim = GetComponent<Animation>();

            var charTr = transform.Find("Character");
            if (charTr != null)
            {
                // Tilts the character -30° about X. The Rotate pivot is only looked up when
                // Character exists, so otherwise FaceToPos and GetAttachTr(Rotate) have no pivot.
                charTr.localEulerAngles = new Vector3(-30, 0, 0);
                rotate = transform.Find("Character/Rotate");
            }
        }

        public void PlayAnim(string animName, float speed = 1f)
        {
            if (anim != null)
            {
                // The component is enabled even when the clip name is missing, in which case
                // nothing else happens.
                anim.enabled = true;
                if (anim[animName] != null)
                {
                    anim.CrossFade(animName, 0.2f);
                    anim[animName].speed = speed;

                    // Action clips, matched by name prefix, queue "stand" with CompleteOthers so
                    // the unit returns to standing once the clip ends; other clips keep playing.
                    if (animName.StartsWith("skill") || animName.StartsWith("attack") || animName.StartsWith("startup"))
                    {
                        if (anim["stand"] != null)
                        {
                            anim.CrossFadeQueued("stand", 0.2f, QueueMode.CompleteOthers);
                        }
                    }
                }
            }
        }

        public void FaceToPos(Vector2 pos)
        {
            // Works in the X/Y plane of the logical position.
            Vector2 deltaPos = pos - unit.Pos.ToVector2();

            float radians = Mathf.Atan2(deltaPos.y, deltaPos.x);

            // Atan2 measures from +X, and 90 - angle turns that into a Z rotation measured from
            // +Y. E.g. a target straight along +X gives 90°, and one along +Y gives 0°.
            float angle = radians * Mathf.Rad2Deg;

            // Each call starts a new 0.6 s tween on the pivot.
            rotate.DOLocalRotate(new Vector3(0, 0, 90 - angle), 0.6f);
        }

        public void FaceToUnit(Unit unit)
        {
            FaceToPos(unit.Pos.ToVector2());
        }

        public void BlinkOneColor()
        {
            foreach (var mr in GetComponentsInChildren<Renderer>())
            {
                // Reading Renderer.material gives the renderer its own material instance, so the
                // flash and tint affect only this view.
                if (mr.material.shader.name != TD_SHADER_NAME)
                    continue;
                
                var mat = mr.material;


                var seq = DOTween.Sequence();
                // Raises _HighLight to 3 over 0.1 s, then back to 1 over 0.1 s; the getters read
                // the live value, so the restore starts from 3.
                var highlightTween = DOTween.To(() => mat.GetFloat(_HighLight), (v) => mat.SetFloat(_HighLight, v), 3, 0.1f);
                var restoreTween = DOTween.To(() => mat.GetFloat(_HighLight), (v) => mat.SetFloat(_HighLight, v), 1, 0.1f);

                seq.Append(highlightTween);
                seq.Append(restoreTween);
                seq.Play();
            }
        }

        public void SetColor(Color color)
        {
            foreach (var mr in GetComponentsInChildren<Renderer>())
            {
                if (mr.material != null && mr.material.shader != null && mr.material.shader.name == TD_SHADER_NAME)
                    mr.material.SetColor(_Color, color);
            }
        }

        /// <summary>
        /// Each point is cached after the first call. An existing child with the expected name
        /// anywhere below is reused before a new one is created; created center and head points
        /// need unit.modelDef, and the foot point sits at the origin.
        /// </summary>
        public Transform GetAttachTr(AttachPos pos)
        {
            switch (pos)
            {
                case AttachPos.Center:
                    {
                        if (centerPoint != null)
                        {
                            return centerPoint;
                        }
                        centerPoint = Util.FindChild(this.transform, "_centerPoint");
                        if (centerPoint == null)
                        {
                            var centerGo = new GameObject();
                            centerGo.transform.parent = this.transform;
                            centerGo.name = "_centerPoint";
                            centerGo.transform.localPosition = new Vector3(0, unit.modelDef.Center, 0);
                            centerGo.transform.localScale = Vector3.one;
                            centerPoint = centerGo.transform;
                        }
                        return centerPoint;
                    }
                case AttachPos.Foot:
                    {
                        if (footPoint != null)
                        {
                            return footPoint;
                        }
                        footPoint = Util.FindChild(this.transform, "_footPoint");
                        if (footPoint == null)
                        {
                            var footGo = new GameObject();
                            footGo.transform.parent = this.transform;
                            footGo.name = "_footPoint";
                            footGo.transform.localPosition = new Vector3(0, 0, 0);
                            footGo.transform.localScale = Vector3.one;
                            footPoint = footGo.transform;
                        }
                        return footPoint;
                    }
                case AttachPos.Head:
                    {
                        if (headPoint != null)
                        {
                            return headPoint;
                        }
                        headPoint = Util.FindChild(this.transform, "_headPoint");
                        if (headPoint == null)
                        {
                            // The initializer sets parent before local position and scale, the
                            // same order as the other branches.
                            var headGo = new GameObject()
                            {
                                name = "_headPoint",
                                transform = { parent = this.transform, localPosition = new Vector3(0, unit.modelDef.Head, 0), localScale = Vector3.one }
                            };
                            headPoint = headGo.transform;
                        }
                        return headPoint;
                    }
                case AttachPos.Rotate:
                    {
                        return rotate;
                    }
                default:
                        // Any other AttachPos yields null.
                        return null;
            }
        }
    }
}
