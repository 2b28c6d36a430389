using UnityEngine;
using Xunit;

public class SelectVehicleTests
{
    [Fact]
    public void TheLargeCarIsForCharacterOneTheSmallCarForAnyOther()
    {
        foreach (var (character, large) in new[] { (1, true), (2, false) })
        {
            GameConstants.activeCharacter = character;
            var vehicle = new GameObject("Vehicle").AddComponent<SelectVehicle>();
            vehicle.largeCar = new GameObject("LargeCar");
            vehicle.smallCar = new GameObject("SmallCar");
            EngineHost.Frame(1 / 30f);
            Assert.Equal(large, vehicle.largeCar.activeSelf);
            Assert.Equal(!large, vehicle.smallCar.activeSelf);
        }
    }
}
