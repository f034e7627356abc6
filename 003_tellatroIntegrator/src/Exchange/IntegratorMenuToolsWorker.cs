/*
 * Dialog worker that lets the user choose external integration systems and, on commit, downloads
 * data from all of them. The constructor registers a verifier that requires at least one chosen
 * system. Setting SystemyZewn raises RowCount to the largest RowCount configured among the chosen
 * systems. OnCommitting runs the Get extension over the selection: a single exception is rethrown
 * as is, while several are written as trace messages under the class's namespace and the commit
 * continues. GetListSystemyZewn supplies the lookup, limited to unblocked systems of type
 * Integracja that have at least one ElementySysZewn row.
 */
#region

using System;
using System.Diagnostics;
using System.Linq;
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Core;
using Soneta.Types;

#endregion //using

namespace tellatro.Integrator.Exchange;

[DataFormStyle(UseDialog = true, DefaultWidth = 80)]
[Caption("Pobieranie danych z systemów zewnętrznych")]
public sealed class IntegratorMenuToolsWorker : ICommittable, ISessionable
{
  public int RowCount { get; set; } = 100;

  public IntegratorMenuToolsWorker(Session session)
  {
    _session = session;
    _session.Verifiers.Add(new SystemyZewnRequiredVerifier(this));
  }

  [Required]
  public SystemZewn[] SystemyZewn
  {
    get => _systemyZewn;
    set
    {
      // A null assignment is stored as an empty array, so Length and the verifier never see null.
      _systemyZewn = value ?? new SystemZewn[0];
      if (_systemyZewn.Length == 0) return;
      // Example: systems configured with RowCount 50 and 200 give 200, and an empty selection
      // keeps the previous value.
      RowCount = _systemyZewn.Select(x => x.Config.RowCount).Max();
    }
  }

  #region ICommittable Members

  object ICommittable.OnCommitting(Context cx)
  {
    // ToArray forces the whole download to run here, inside the commit, before any result is
    // inspected.
    var exceptions = SystemyZewn.Get(RowCount, true).ToArray();
    switch (exceptions?.Length)
    {
      case 1:
        throw exceptions[0];
      case > 1:
      {
        Type type = this.GetType();
        // Writes a SHOWOUTPUT marker before the messages, with the namespace as the trace
        // category.
        System.Diagnostics.Trace.Write("SHOWOUTPUT", type.Namespace);
        foreach (var e in exceptions) System.Diagnostics.Trace.WriteLine(e.Message, type.Namespace);
        return null;
      }
    }

    return null;
  }

  object ICommittable.OnCommitted(Context cx)
  {
    return null;
  }

  #endregion

  readonly Session _session;
  private SystemZewn[] _systemyZewn;

  #region ISessionable Members 

  void IDisposable.Dispose()
  {
    // The worker disposes the session it was given in its constructor.
    _session.Dispose();
  }

  Session ISessionable.Session => _session;

  #endregion //ISessionable Members

  #region Listners

  public object GetListSystemyZewn()
  {
    return new LookupInfo.TableItem(CoreModule.GetInstance(this).SystemyZewn, new RowCondition.And(
      new FieldCondition.Equal("Typ", TypSystemuZewn.Integracja),
      new FieldCondition.Equal("Blokada", false),
      new RowCondition.Exists("ElementySysZewn", "SystemZewn")));
  }

  #endregion //Listners   




  #region Verifiers

  private sealed class SystemyZewnRequiredVerifier : Verifier
  {
    public SystemyZewnRequiredVerifier(IntegratorMenuToolsWorker source)
    {
      Source = source;
    }

    public override string Description => "Wymagany jest wybór conajmniej jednego systemu zewnętrznego.";
    public override object Source { get; }

    protected override bool IsValid()
    {
      // Valid only when at least one system is chosen, and null counts as none.
      return ((IntegratorMenuToolsWorker)Source).SystemyZewn?.Length > 0;
    }
  }

  #endregion //Verifiers 
}
