/*
 * Runs searches on one low-priority background thread and hands each finished result to a UI
 * control's thread. BeginSearch stores a request and wakes the worker. Run copies the request and
 * tests every item with the match handler. When the pass ends, it posts the titled matches back
 * and sleeps until the next request. A request that arrives mid-pass clears running, so the worker
 * abandons the old pass and starts the new one at once. All shared fields are read and written
 * only under a lock on the instance.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

namespace Core
{
    public class SearchWorker
    {
        public SearchWorker()
        {
            // As a background thread, the worker does not keep the process alive after the main
            // window closes.
            this.thread = new Thread(new ThreadStart(this.Run));
            this.thread.IsBackground = true;
            this.thread.Name = "Search Thread";
            this.thread.Priority = ThreadPriority.Lowest;
            this.thread.Start();
        }

        /// <summary>
        /// Can be called from any thread at any time. Clearing running makes a pass in progress
        /// stop at its next item and discard its results.
        /// </summary>
        public void BeginSearch(IEnumerator enumerator, object searchObj, SearchKeyFormatter matchHandler, SearchResultHandler searchFinishedHandler,
                       Control control)
        {
            lock (this)
            {
                this.control = control;

                this.enumerator = enumerator;
                this.searchObject = searchObj;
                this.matchHandler = matchHandler;
                this.finishedHandler = searchFinishedHandler;
                this.running = false;
                // Wakes the worker whether it is waiting for its first request or waiting after
                // delivering a result.
                Monitor.Pulse(this);
            }
        }

        public void Run()
        {
            IEnumerator tmpEnumerator = null;
            object tmpSearchObj = null;
            SearchKeyFormatter tmpMatchHandler = null;
            SearchResultHandler tmpFinishHandler = null;

            try
            {
                // A request that BeginSearch made before this point is already set, so the wait
                // happens only while there is none.
                lock (this)
                    if (this.enumerator == null)
                        Monitor.Wait(this);

                while (true)
                {
                    lock (this)
                    {
                        // Copying under the lock lets the pass run on a consistent request while
                        // BeginSearch replaces the fields.
                        tmpEnumerator = this.enumerator;
                        tmpSearchObj = this.searchObject;
                        tmpMatchHandler = this.matchHandler;
                        tmpFinishHandler = this.finishedHandler;
                        this.running = true;
                    }
                    // Results are keyed by title; of two items with the same title the later one
                    // is kept.
                    SortedList result = new SortedList();

                    try
                    {
                        while (tmpEnumerator.MoveNext())
                        {
                            lock (this)
                            {
                                // Checked before each item so that a newer request interrupts a
                                // long enumeration.
                                if (!this.running)
                                    break;
                            }
                            object item = tmpEnumerator.Current;
                            string title = tmpMatchHandler(item, tmpSearchObj);
                            if (title != null)
                                result[title] = item;
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        // Raised by an enumerator whose collection changed during the pass; the
                        // matches gathered so far are still delivered below if no newer request
                        // arrived.
                        Console.WriteLine(ex);
                    }

                    lock (this)
                    {
                        // If running is false, a newer request replaced this pass, so its results
                        // are dropped and the loop starts the new request without waiting.
                        if (this.running)
                        {
                            // Runs the finished handler on the control's thread with the search
                            // object and the result list; BeginInvoke does not block the worker.
                            this.control.BeginInvoke(tmpFinishHandler, new object[] {tmpSearchObj, result});
                            // Wait releases the lock until BeginSearch pulses with the next
                            // request.
                            Monitor.Wait(this);
                        }
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private object searchObject;
        private IEnumerator enumerator;
        private Thread thread;
        private SearchKeyFormatter matchHandler;
        private SearchResultHandler finishedHandler;
        private bool running;
        private Control control;
    }
}
