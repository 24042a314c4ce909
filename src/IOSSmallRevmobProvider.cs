/*
 * Serves RevMob popups through an IOSRevmobProvider already in the scene instead of starting a
 * second SDK session. Initialize finds that provider outside the editor only, and ShowAd forwards
 * to it as a small ad. The provider must exist in the scene before Initialize runs, or ShowAd
 * keeps returning false.
 */
using UnityEngine;
using System;



public class IOSSmallRevmobProvider : MonoBehaviour, IAdsProvider
{
        #region IAdsProvider implementation
        IOSRevmobProvider revmobProvider;
		public event AdAction FalseBackFromBackgroundEvent;
		public event AdAction AdFailEvent;
		public event AdAction EndOfAdEvent;
		public event AdAction EndOfMoreGamesEvent;
		public event AdAction BannerHideEvent;
		public event AdAction BannerIsNotShownEvent;

        public void Initialize (Transform parent, string[] ids)
        {
            Logger.Log("Start Revmob Initialization");

            if (parent != null)
                this.transform.parent = parent;
            
            // In the editor no provider is looked up, so ShowAd shows nothing and returns false there.
            if(!Application.isEditor)
            {
                // FindObjectsOfType returns every active instance; when several exist, the first
                // in the returned array is used.
                IOSRevmobProvider[] revmobProviders = (IOSRevmobProvider[])UnityEngine.Object.FindObjectsOfType(typeof(IOSRevmobProvider));
                if(revmobProviders.Length <= 0)
                {
                    Logger.Log("WARNING!!! There is no revmobProvider on scene create one before init FastRevMob");
                }
                else
                {
                    revmobProvider = revmobProviders[0];
                }
                
            }
            Logger.Log("Finish Revmob Initialization");
        }

        public void Initialize(string[] ids)
        {
            Initialize(null, ids);
        }

        /// <summary>
        /// This member and the others that throw raise NotImplementedException when called, so only
        /// Initialize, ShowAd(), IsProviderEnable and IsCached can be used.
        /// </summary>
        public AdType[] GetAdTypes ()
        {
            throw new NotImplementedException ();
        }

        public bool ShowAd ()
        {
            // Returns false both when no provider was found and when the provider's ShowAd returns
            // false; the small type makes the provider call ShowPopup.
            return revmobProvider != null && revmobProvider.ShowAd(AdType.small);
        }

        public bool ShowAd (AdType type)
        {
            throw new NotImplementedException ();
        }

        public bool ShowMoreGames ()
        {
            throw new NotImplementedException ();
        }

        public bool ShowBanner (BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
        {
           
            throw new NotImplementedException ();
        }

        public bool ShowBanner (BannerPosition bannerPosition)
        {
            throw new NotImplementedException ();
        }

        public bool HideBanner ()
        {
            throw new NotImplementedException ();
        }

        public bool IsAdShowed {
            get {
                throw new NotImplementedException ();
            }
        }
        
        public bool IsBannerShowed {
            get {
                throw new NotImplementedException ();
            }
        }
        
        private bool isProviderEnable = true;
        public bool IsProviderEnable {
            get {
                return isProviderEnable;
            }
            set {
                isProviderEnable = value;
            }
        }
        
         /// <summary>
         /// Starts true, and no member here changes it.
         /// </summary>
         bool isCached = true;
        public bool IsCached {
            get {
                return isCached;
            }
        }
        #endregion
}
