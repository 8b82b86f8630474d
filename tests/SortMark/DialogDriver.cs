using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MeldaBex.Tests.SortMark
{
  /// <summary>
  /// Drives modal dialogs from a WinForms timer on the test's thread, which ticks inside their
  /// modal loops: each step waits until a form it matches has been shown (seen on an earlier tick),
  /// then acts on it through the form's message queue. A step that fails closes every open form, so the test goes on and reports it.
  /// </summary>
  internal sealed class DialogDriver : IDisposable
  {
    private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
    private readonly HashSet<Form> seen = new HashSet<Form>();
    private readonly Timer timer = new Timer { Interval = 100 };

    public DialogDriver()
    {
      timer.Tick += Tick;
      timer.Start();
    }

    public Exception Error { get; private set; }
    public int Left => steps.Count;

    public DialogDriver On<T>(Action<T> act) where T : Form
    {
      return On(f => f is T, f => act((T)f));
    }

    public DialogDriver On(Func<Form, bool> match, Action<Form> act)
    {
      steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(match, act));
      return this;
    }

    private void Tick(object sender, EventArgs e)
    {
      if (steps.Count == 0) return;
      List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.IsHandleCreated).ToList();
      Form form = open.LastOrDefault(f => steps.Peek().Key(f));
      if (form == null) return;
      if (seen.Add(form)) return;
      Action<Form> act = steps.Dequeue().Value;
      // Posted rather than run here: Mono's timer does not tick again while its handler runs, and
      // an action may open the next dialog.
      form.BeginInvoke((Action)(() =>
      {
        try
        {
          act(form);
        }
        catch (Exception ex)
        {
          Error = ex;
          steps.Clear();
          foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList()) f.Close();
        }
      }));
    }

    public void Dispose()
    {
      timer.Stop();
      timer.Dispose();
      if (Error != null) throw new Exception("A dialog step failed", Error);
    }
  }
}
