/*
 * Static helpers for the battle code: GameObject extensions that add a component only when missing
 * or set a layer across a hierarchy, list truncation, Addressables load wrappers, a recursive
 * child search by name, and removal of event handlers through reflection. CacheType walks a type's
 * public class fields once and builds a FieldInfoTree of the paths that lead to fields of a target
 * type. SetVariableBlackboard later follows that tree through a live object, descending into
 * collections, and gives the blackboard to each Variable found at the leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace TDBattle
{
    public static class Util
    {
        public static Component AddMissingComponent(this GameObject go, Type type)
        {
            var component = go.GetComponent(type);

            if (component == null)
            {
                component = go.AddComponent(type);
            }

            return component;
        }

        public static T AddMissingComponent<T>(this GameObject go) where T : Component
        {
            var component = go.GetComponent<T>();

            if (component == null)
            {
                component = go.AddComponent<T>();
            }

            return component;
        }

        public static void SetChildrenLayer(this GameObject go, int layer)
        {
            // The list includes the root itself; inactive children are left out because
            // GetComponentsInChildren excludes them by default.
            var trs = go.GetComponentsInChildren<Transform>();
            foreach (var tr in trs)
            {
                tr.gameObject.layer = layer;
            }
        }

        /// <summary>
        /// reserveCnt之前的数据保留，从reserveCnt开始截取到结尾
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="reserveCnt"></param>
        public static void TrimExcess<T>(this List<T> list, int reserveCnt)
        {
            // E.g. 5 items with reserveCnt 3 removes indices 3 and 4; a list no longer than
            // reserveCnt is left as is.
            if (list.Count <= reserveCnt)
            {
                return;
            }
            list.RemoveRange(reserveCnt, list.Count - reserveCnt);
        }

        public static AsyncOperationHandle<GameObject> LoadGameObjectAsync(string key)
        {
            return Addressables.LoadAssetAsync<GameObject>(key);
        }

        public static AsyncOperationHandle<IList<GameObject>> LoadGameObjectsAsync(string key)
        {
            return Addressables.LoadAssetsAsync<GameObject>(key, null);
        }

        public class FieldInfoTree
        {
            public System.Reflection.FieldInfo fieldInfo;
            /// <summary>
            /// A null childField marks a leaf, whose field holds the target type itself.
            /// </summary>
            public List<FieldInfoTree> childField;
        }

        static bool IsCollectionType(Type type)
        {
            // Matches the non-generic ICollection by name, which arrays, List<T> and Dictionary
            // implement; a type implementing only ICollection<T> does not count.
            return (type.GetInterface("ICollection") != null);
        }

        /// <summary>
        /// Recursive walk over public instance class fields. Only branches that end in a
        /// cacheType field are kept. A type that refers to itself recurses without end.
        /// </summary>
        static bool CacheType(Type type, Type cacheType, FieldInfoTree fieldInfoTree)
        {
            var fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

            bool hasTarget = false;
            foreach (System.Reflection.FieldInfo item in fields)
            {
                // Only reference-type fields are followed; struct and primitive fields are
                // skipped.
                if (item.FieldType.IsClass)
                {
                    var tree = new FieldInfoTree()
                    {
                        fieldInfo = item,
                    };

                    bool needCache = false;
                    // A field assignable to cacheType ends the branch as a leaf, without walking
                    // its own fields.
                    if (cacheType.IsAssignableFrom(item.FieldType))
                    {
                        needCache = true;
                    }
                    else
                    {
                        var iterateType = item.FieldType;
                        if (IsCollectionType(iterateType))
                        {
                            // An array's element type, else the collection's first generic
                            // argument; a non-generic collection's elements are walked as object.
                            iterateType = item.FieldType.IsArray ? item.FieldType.GetElementType()
                                : item.FieldType.GenericTypeArguments.FirstOrDefault() ?? typeof(object);
                        }
                        // For a Dictionary the first generic argument, the key type, is the one
                        // walked.
                        needCache = CacheType(iterateType, cacheType, tree);
                    }

                    if (needCache)
                    {
                        if (fieldInfoTree.childField == null)
                        {
                            fieldInfoTree.childField = new List<FieldInfoTree>();
                        }
                        // A branch is kept only if some descendant reached a cacheType field, so
                        // dead paths are pruned.
                        fieldInfoTree.childField.Add(tree);

                        hasTarget = true;
                    }
                }
            }

            return hasTarget;
        }

        /// <summary>
        /// The returned root has no fieldInfo; it only holds the top-level fields.
        /// </summary>
        public static FieldInfoTree CacheType(Type type, Type cacheType)
        {
            FieldInfoTree fieldInfoTree = new FieldInfoTree();
            CacheType(type, cacheType, fieldInfoTree);

            return fieldInfoTree;
        }

        static void SetVariableValue(object obj, FieldInfoTree tree, Blackboard blackboard)
        {
            // A null field value skips its whole subtree.
            var fieldValue = tree.fieldInfo.GetValue(obj);
            if (fieldValue == null)
            {
                return;
            }

            if (tree.childField != null)
            {
                // Each element of a collection field is walked with the same child fields,
                // matching how CacheType walked the element type.
                if (IsCollectionType(tree.fieldInfo.FieldType))
                {
                    var collection = fieldValue as System.Collections.IEnumerable;
                    if (collection != null)
                    {
                        var enumerator = collection.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            foreach (var childField in tree.childField)
                            {
                                SetVariableValue(enumerator.Current, childField, blackboard);
                            }
                        }
                    }
                }
                else
                {
                    foreach (var childField in tree.childField)
                    {

                        SetVariableValue(fieldValue, childField, blackboard);
                    }
                }
            }
            else
            {
                Variable variable;
                // A leaf whose value is not a Variable is left untouched.
                if ((variable = (fieldValue as Variable)) != null)
                {
                    variable.BlackboardV = blackboard;
                }
            }
        }

        public static void SetVariableBlackboard(object obj, FieldInfoTree root, Blackboard blackboard)
        {
            if (root.childField == null)
            {
                return;
            }

            foreach (var childField in root.childField)
            {
                SetVariableValue(obj, childField, blackboard);
            }
        }

        /// <summary>
        /// Tries a direct Find first (which also accepts a path), then searches depth-first in
        /// child order and returns the first match, or null if none.
        /// </summary>
        public static Transform FindChild(Transform trans, string goName)
        {
            Transform child = trans.Find(goName);
            if (child != null)
                return child;

            Transform foundChild = null;

            for (int i = 0; i < trans.childCount; ++i)
            {
                child = trans.GetChild(i);
                foundChild = FindChild(child, goName);

                if (foundChild != null)
                    return foundChild;
            }

            return null;
        }

        /// <summary>
        /// Finds the delegate stored in a field with the event's name and removes each of its
        /// handlers one by one, so this suits field-like events; with no such field or no handlers,
        /// nothing is removed.
        /// </summary>
        public static void RemoveEvent<T>(T c, string name)
        {
            var handlers = GetObjectEventList(c, name);
            if (null == handlers)
                return;
            for (var i = 0; i < handlers.Length; i++)
            {
                var eve = typeof(T).GetEvent(name);
                eve.RemoveEventHandler(c, handlers[i]);
            }
        }

        private static System.Delegate[] GetObjectEventList(object p_Object, string p_EventName)
        {
            var t_FieldInfo = p_Object.GetType().GetField(p_EventName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            if (t_FieldInfo == null) return null;
            var t_FieldValue = t_FieldInfo.GetValue(p_Object);
            // Null when the field is empty or does not hold a delegate.
            return t_FieldValue != null && t_FieldValue is System.Delegate ? (t_FieldValue as System.Delegate).GetInvocationList() : null;
        }

    }
}
