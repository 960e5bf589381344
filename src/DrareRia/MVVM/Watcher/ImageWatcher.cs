using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Image))]
    public class ImageWatcher : ComponentWatcher<Image>, INotifyModelChanged<string>
    {
        public AssetReference Atlas;

        bool shouldRelease_;
        /// <summary>
        /// The latest load: only its sprite is shown.
        /// </summary>
        AsyncOperationHandle<Sprite> loading_;

        public void OnModelChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                loading_ = default;
                ReleaseAsset();
                Target.sprite = default;
                return;
            }

            // With no atlas reference, value is a sprite's address. Otherwise value names a sprite
            // inside the atlas, loaded by its own key so that each load has its own handle.
            if (string.IsNullOrEmpty(Atlas.AssetGUID))
            {
                loading_ = Addressables.LoadAssetAsync<Sprite>(value);
            }
            else
            {
                loading_ = Addressables.LoadAssetAsync<Sprite>(Atlas.AssetGUID + "[" + value + "]");
            }
            loading_.Completed += OnLoadSpriteCompleted;
        }

        void OnLoadSpriteCompleted(AsyncOperationHandle<Sprite> handle)
        {
            // A failed load leaves the current sprite in place and releases its handle.
            if (handle.Status != AsyncOperationStatus.Succeeded)
            {
                Addressables.Release(handle);
                return;
            }

            // Unity's bool check is false once this component is destroyed, and a load that a
            // later change overtook is not shown. The loaded sprite is then released at once so it
            // is not held.
            if (this && handle.Equals(loading_))
            {
                // The previous sprite is released before the new one replaces it.
                ReleaseAsset();
                Target.sprite = handle.Result;
                shouldRelease_ = true;
            }
            else
            {
                Addressables.Release(handle.Result);
            }
        }

        void ReleaseAsset()
        {
            // Only sprites loaded here are released, never one assigned in the editor before the
            // first load.
            if (shouldRelease_ && Target.sprite)
            {
                Addressables.Release(Target.sprite);
            }
        }

        void OnDestroy()
        {
            ReleaseAsset();
        }
    }
}
