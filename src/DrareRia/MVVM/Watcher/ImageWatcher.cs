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

        public void OnModelChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                ReleaseAsset();
                Target.sprite = default;
                return;
            }

            // With no atlas reference, value is a sprite's address. Otherwise value names a sprite
            // inside the atlas.
            if (string.IsNullOrEmpty(Atlas.AssetGUID))
            {
                Addressables.LoadAssetAsync<Sprite>(value).Completed += OnLoadSpriteCompleted;
            }
            else
            {
                Atlas.SubObjectName = value;
                Atlas.LoadAssetAsync<Sprite>().Completed += OnLoadSpriteCompleted;
            }
        }

        void OnLoadSpriteCompleted(AsyncOperationHandle<Sprite> handle)
        {
            // A failed load leaves the current sprite in place.
            if (handle.Status != AsyncOperationStatus.Succeeded) return;

            // Unity's bool check is false once this component is destroyed. The loaded sprite is
            // then released at once so it is not held.
            if (this)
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
