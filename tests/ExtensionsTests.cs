/*
 * Checks the IsSameOrSubclassOf extension: true for a component's own type and its base types,
 * false for an unrelated type and for null.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

public class ExtensionsTests
{
    [Fact]
    public void Job18_IsSameOrSubclassOf_TrueForOwnAndBaseTypes_FalseForOthersAndNull()
    {
        var pet = new GameObject("pig").AddComponent<Pet>();
        Assert.True(pet.IsSameOrSubclassOf<Pet>());
        Assert.True(pet.IsSameOrSubclassOf<MonoBehaviour>());
        Assert.False(pet.IsSameOrSubclassOf<Dish>());
        Assert.False(((Component)null).IsSameOrSubclassOf<Pet>());
    }
}
