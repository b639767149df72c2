/*
 * Downloads and installs product updates one at a time on a single background worker.
 * AddUpdateTaskAsync first enqueues each updatable prerequisite, recursively, and then the product
 * itself, so the FIFO queue processes prerequisites earlier. It starts the worker only when none
 * is running. The worker takes items under QueueLock and records failed ids in
 * FailedInstallations. Any product whose required id is in that set is skipped. When the queue
 * empties, the worker resets the running flag and the failure set.
 */
namespace Raldero.Update.Client.Desktop.Manager;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Update.Client.AppWindow.ViewModels;
using Raldero.Update.Client.Shell;

/// <summary>
/// Singleton-Manager für Software-Update-Operationen mit Queue-Processing.
/// Verantwortlich für:
/// - Queue-Verwaltung (Hinzufügen von Products)
/// - Download-Abwicklung
/// - Installations-Koordination mit Prerequisite-Handling
/// </summary>
public class UpdateQueueManager
{
    /// <summary>
    /// Lazy creates the instance on first access and does so thread-safely.
    /// </summary>
    private static readonly Lazy<UpdateQueueManager> instance = new(() => new UpdateQueueManager());

    private bool IsWorkerRunning        = false;
    private bool AppsClosedOnce         = false;

    /// <summary>
    /// Singleton-Instanz des UpdateQueueManagers.
    /// </summary>
    public static UpdateQueueManager Instance => UpdateQueueManager.instance.Value;

    /// <summary>
    /// Fügt einen neuen Update-Task zur Queue hinzu.
    /// Startet automatisch den Worker-Thread falls noch nicht aktiv.
    /// </summary>
    public async Task AddUpdateTaskAsync(ProductItemViewModel product, ProductItemViewModel[] allProducts)
    {
        // This runs on the first call only, before the null check, so even a rejected product
        // triggers it. The flag is set after the await, so if the close command throws, the next
        // call tries again.
        if (!AppsClosedOnce)
        {
            await App.SendCloseCommand();
            AppsClosedOnce = true;
        }

        ArgumentNullException.ThrowIfNull(product);

        if (!ValidateUpdateReady(product))
        {
            return;
        }

        // This only prevents requeueing an item still waiting; an item the worker has already
        // dequeued can be added again.
        lock (QueueLock)
        {
            if (WorkerQueue.Contains(product))
            {
                return;
            }
        }

        // Queuing prerequisites first keeps the order right. If product 5 requires 3, then 3 is
        // enqueued before 5, and a failure of 3 makes the worker skip 5.
        await QueuePrerequisitesAsync(product, allProducts);
        product.PrepareForUpdate();
        lock (QueueLock)
        {
            WorkerQueue.Enqueue(product);

            // The flag is tested here and cleared by the worker under the same lock. An enqueued
            // item is therefore either picked up by the running worker or starts a new one.
            if (!IsWorkerRunning)
            {
                IsWorkerRunning = true;
                _ = Task.Run(this.ProcessQueueAsync);
            }
        }
    }

    private bool ValidateUpdateReady(ProductItemViewModel product)
    {
        return product.CanUpdate;
    }

    private async Task QueuePrerequisitesAsync(ProductItemViewModel product, ProductItemViewModel[] allProducts)
    {
        if (product.Required == null)
        {
            return;
        }

        foreach (int reqId in product.Required)
        {
            await this.QueuePrerequisiteByProductId(reqId, allProducts);
        }
    }

    private async Task QueuePrerequisiteByProductId(int reqId, ProductItemViewModel[] allProducts)
    {
        ProductItemViewModel? p = allProducts.SingleOrDefault(x => x.Id == reqId);  // Throws if multiple
        // A missing or non-updatable prerequisite is ignored, and the dependent product is still
        // queued.
        if (p?.CanUpdate != true)
        {
            return;
        }

        await this.AddUpdateTaskAsync(p, allProducts);
    }

    private readonly Queue<ProductItemViewModel> WorkerQueue                = new();
    private readonly HashSet<int>                FailedInstallations        = [];
    private readonly object                      QueueLock                  = new();

    private async Task ProcessQueueAsync()
    {
        while(true)
        {
            ProductItemViewModel current;
            lock (QueueLock)
            {
                if (WorkerQueue.Count == 0)
                {
                    this.IsWorkerRunning = false;
                    // Failures only block dependents within the same run; a later batch tries them
                    // again.
                    this.FailedInstallations.Clear();
                    return;
                }

                current = WorkerQueue.Dequeue();
            }

            // Only direct Required ids are checked, but skipped products are recorded as failed
            // too. So if C requires B, B requires A, and A fails, both B and C are skipped.
            if (HasFailedPrerequisite(current))
            {
                MarkSkippedDueToFailedPrerequisite(current);
                FailedInstallations.Add(current.Id);
                continue;
            }

            bool downloadSuccess = await current.DownloadAsync();

            if (!downloadSuccess)
            {
                FailedInstallations.Add(current.Id);
                continue;
            }

            bool installSuccess = await this.InstallProductAsync(current);

            if (!installSuccess)
            {
                FailedInstallations.Add(current.Id);
            }
        }
    }

    private bool HasFailedPrerequisite(ProductItemViewModel product)
    {
        if (product.Required == null)
        {
            return false;
        }

        foreach (int reqId in product.Required)
        {
            if (this.FailedInstallations.Contains(reqId))
            {
                return true;
            }
        }

        return false;
    }

    private Task<bool> InstallProductAsync(ProductItemViewModel product)
    {
        // The argument is true only when the user is not an administrator and a delegation service
        // exists.
        return product.InstallProductAsync(App.IsUserAdministrator() == false && App.HasDelegationService());
    }

    static void MarkSkippedDueToFailedPrerequisite(ProductItemViewModel p)
    {
        p.IsUpdating    = false;
        p.HasInstallError = true;
        p.StatusText    = "Übersprungen: Voraussetzung(en) konnte nicht installiert werden";
    }
}
