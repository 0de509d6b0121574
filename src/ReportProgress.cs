/*
 * Exposes one parameterless public method per achievement, each passing its SocialController.Ids
 * value to SocialController.ReportProgress.
 */
using UnityEngine;

public class ReportProgress : MonoBehaviour
{
    /// <summary>
    /// Every method has the same shape, no arguments and no return value, and they differ only in
    /// the id they report, so any of them can be bound to a UnityEvent in the inspector.
    /// </summary>
    public void EscapeNinja()
    {
        SocialController.ReportProgress(SocialController.Ids.EscapeNinja);
    }

    public void Restaurator()
    {
        SocialController.ReportProgress(SocialController.Ids.Restaurator);
    }

    public void NovicePuzzler()
    {
        SocialController.ReportProgress(SocialController.Ids.NovicePuzzler);
    }

    public void Craftsman()
    {
        SocialController.ReportProgress(SocialController.Ids.Craftsman);
    }

    public void EscapeArtist()
    {
        SocialController.ReportProgress(SocialController.Ids.EscapeArtist);
    }

    public void MasterOfPuzzles()
    {
        SocialController.ReportProgress(SocialController.Ids.MasterOfPuzzles);
    }

    public void SharpEye()
    {
        SocialController.ReportProgress(SocialController.Ids.SharpEye);
    }

    public void SaviorsOfDoors()
    {
        SocialController.ReportProgress(SocialController.Ids.SaviorsOfDoors);
    }

    public void SeriousPuzzler()
    {
        SocialController.ReportProgress(SocialController.Ids.SeriousPuzzler);
    }

    public void Alphabet()
    {
        SocialController.ReportProgress(SocialController.Ids.Alphabet);
    }

    public void Lightsaber()
    {
        SocialController.ReportProgress(SocialController.Ids.Lightsaber);
    }

    public void LordOfTheKeys()
    {
        SocialController.ReportProgress(SocialController.Ids.LordOfTheKeys);
    }

    public void Weightlifter()
    {
        SocialController.ReportProgress(SocialController.Ids.Weightlifter);
    }

    public void NiceAndTidy()
    {
        SocialController.ReportProgress(SocialController.Ids.NiceAndTidy);
    }

    public void PuzzleCommander()
    {
        SocialController.ReportProgress(SocialController.Ids.PuzzleCommander);
    }

    public void Poseidon()
    {
        SocialController.ReportProgress(SocialController.Ids.Poseidon);
    }

    public void VincentVanPainter()
    {
        SocialController.ReportProgress(SocialController.Ids.VincentVanPainter);
    }

    public void Grandmaster()
    {
        SocialController.ReportProgress(SocialController.Ids.Grandmaster);
    }
}
