// Stand-in for the SuperPro dongle wrapper that GalvaTec creates (GalvaTec.cs: oSuperPro = new Superpro()).
// The dongle and its driver cannot be had here: this stand-in is a dongle that is absent.
// The service only constructs it; it offers no key and no member that could report one.
public class Superpro
{
    public Superpro()
    {
    }
}
