// Stand-in for the ad SDK's callback receiver (ASCSDKCallback): the MonoBehaviour that the game's
// AD_SDK derives from. The results themselves reach the game through ASCSDKInterface.OnVideoCallBack.
using UnityEngine;

public class ASCSDKCallback : MonoBehaviour
{
}
