/*
 * Rotates pages by quarter turns as an undoable step, with extension methods that add and subtract
 * rotations. The integer value of Rotation is treated as a count of 90-degree steps.
 */
using Aspose.Pdf;
using Priletra.clip.Interfaces;
using System;
using System.Threading.Tasks;

namespace Priletra.clip.Controller.DocumentManipulations;

public static class RotationExtension
{
    internal static Rotation Add(this Rotation oldValue, Rotation value)
    {
        // Works in degrees and wraps at 360: values 3 and 2 give (270 + 180) % 360 = 90, which
        // maps to 1.
        var newrot = (int)value * 90;
        var oldrot = (int)oldValue * 90;

        var combinedValue = (newrot + oldrot) % 360;

        return (Rotation)(combinedValue / 90);
    }

    internal static Rotation Subtract(this Rotation oldValue, Rotation value)
    {
        var newrot = (int)value * 90;
        var oldrot = (int)oldValue * 90;

        // Adding 360 keeps the result non-negative: 1 minus 3 gives (90 - 270 + 360) % 360 = 180,
        // which maps to 2.
        var combinedValue = (oldrot - newrot + 360) % 360;

        return (Rotation)(combinedValue / 90);
    }
}

/// <summary>
/// PageIndexes are zero-based and converted to page numbers with +1. Commit adds the rotation to
/// each page and revert subtracts it; the commited flag makes repeated calls do nothing.
/// </summary>
public record RotatePage(Rotation rotation, params int[] PageIndexes) : IDocumentManipulation
{
    public int[] ManipulatedIndexes => PageIndexes;

    private bool commited;

    public Task CommitAsync(IDocumentProcessor proc)
    {
        if (commited) return Task.CompletedTask;

        var doc = proc.InternalDocument;
        foreach (var No in PageIndexes)
        {
            try
            {
                doc.Pages[No+1].Rotate = doc.Pages[No + 1].Rotate.Add(rotation);
            }
            catch (Exception)
            {
                doc.Pages[No + 1].Rotate = doc.Pages[No + 1].Rotate.Add(rotation);
            }
        }
        commited = true;
        return Task.CompletedTask;
    }

    public Task RevertAsync(IDocumentProcessor proc)
    {
        if (!commited) return Task.CompletedTask;

        var doc = proc.InternalDocument;
        foreach (var No in PageIndexes)
        {
            doc.Pages[No + 1].Rotate = doc.Pages[No + 1].Rotate.Subtract(rotation);
        }
        commited = false;
        return Task.CompletedTask;
    }
}
