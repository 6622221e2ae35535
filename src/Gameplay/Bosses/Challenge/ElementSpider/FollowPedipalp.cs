/*
 * Points the Follow component at the object tagged with Tag during Awake.
 */
using Assets.CodeBase.View.Components;
using UnityEngine;

namespace Gameplay.Bosses.Challenge.ElementSpider
{
  public class FollowPedipalp : MonoBehaviour
  {
    public string Tag;
    public Follow Follow;

    private void Awake()
    {
      Follow.ToFollow = GameObject.FindWithTag(Tag).transform;
    }
  }
}
