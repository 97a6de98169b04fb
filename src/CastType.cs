/// <summary>
/// Three kinds of cast, named by shape: beam, sphere and capsule.
/// </summary>
public enum CastType
{
    Beam,
    Sphere,
    Capsule
}
