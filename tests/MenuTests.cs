/*
 * Tests the loading and menu scripts. Each test builds its scene with Scenes, plays frames of a
 * fixed length, and checks positions, rotations or fields against values computed from that
 * length. Rotate and RotateCar are checked per frame, and Rotation per second.
 */
using System;
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Fresh
{
    [Fact]
    public void Loading_asks_for_the_menu_two_seconds_after_it_starts()
    {
        // A near-zero time scale checks that Loading puts it back to 1.
        Time.timeScale = 0.0001f;
        Scenes.Loading();
        Engine.Play(0.5f, 4);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(SceneManager.requested);
        // Four half-second frames leave the menu unrequested; the fifth requests it.
        Engine.Play(0.5f);
        Assert.Equal("menu", SceneManager.requested);
    }

    [Fact]
    public void Rotate_circles_its_target_half_a_degree_a_frame()
    {
        var camera = Scenes.Menu().camera;
        Engine.Play(1 / 60f, 180);
        // 180 frames at half a degree each make 90 degrees, turning (0, 2, -6) about the car at
        // the origin to (-6, 2, 0).
        Near(new Vector3(-6, 2, 0), camera.transform.position);
    }

    [Fact]
    public void Rotation_faces_the_ambulance_and_circles_it_at_25_degrees_a_second()
    {
        var rotation = Scenes.Menu().ambulanceCamera;
        var ambulance = rotation.Ambulance.transform.position;
        // Two half-second frames make 1 s, so the offset turns 25 degrees about the ambulance.
        Engine.Play(0.5f, 2);
        var turn = Quaternion.CreateFromAxisAngle(Vector3.UnitY, 25 * MathF.PI / 180);
        Near(ambulance + Vector3.Transform(new Vector3(0, 3, -8), turn), rotation.transform.position);
        Near(Vector3.Normalize(ambulance - rotation.transform.position), Forward(rotation.transform));
    }

    [Fact]
    public void Rotation_without_an_ambulance_leaves_the_object_where_it_was()
    {
        var rotation = Scenes.Menu().ambulanceCamera;
        rotation.Ambulance = null;
        var position = rotation.transform.position;
        Engine.Play(0.5f, 2);
        Assert.Equal(position, rotation.transform.position);
        // With no ambulance the camera is also never turned, so its rotation stays the identity.
        Assert.Equal(Quaternion.Identity, rotation.transform.rotation);
    }

    [Fact]
    public void RotateCar_turns_in_place_a_degree_a_frame()
    {
        var car = Scenes.Menu().car;
        Engine.Play(1 / 60f, 90);
        Assert.Equal(Vector3.Zero, car.transform.position);
        // Ninety frames at one degree each make a quarter turn, taking forward from +z to +x.
        Near(Vector3.UnitX, Forward(car.transform));
    }

    [Fact]
    public void ParticleScale_multiplies_the_emitter_sizes_and_velocities()
    {
        var emitter = Scenes.Menu().effect.GetComponent<ParticleEmitter>();
        // All values are set before the first frame, which is when Start applies the scale of 2,
        // doubling each size, angular speed and velocity.
        emitter.localVelocity = emitter.rndVelocity = Vector3.One;
        emitter.angularVelocity = emitter.rndAngularVelocity = 3;
        Engine.Play(0.1f);
        Assert.Equal(new[] { 2f, 2, 6, 6 }, new[] { emitter.minSize, emitter.maxSize, emitter.angularVelocity, emitter.rndAngularVelocity });
        Assert.Equal(new[] { new Vector3(0, 2, 0), new Vector3(2), new Vector3(2) }, new[] { emitter.worldVelocity, emitter.localVelocity, emitter.rndVelocity });
    }
}
