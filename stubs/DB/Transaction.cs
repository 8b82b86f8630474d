// Stand-in of the Revit API (transactions): changes made while a transaction is open are undone by its roll back.
using System;

namespace Autodesk.Revit.DB
{
  public class Transaction : IDisposable
  {
    private readonly Document document;
    private readonly string name;
    private TransactionStatus status = TransactionStatus.Uninitialized;
    internal int openSubTransactions;

    public Transaction(Document document) : this(document, null) { }
    public Transaction(Document document, string name)
    {
      this.document = document;
      this.name = name;
    }

    public string GetName() { return name; }
    public TransactionStatus GetStatus() { return status; }
    public bool HasStarted() { return status == TransactionStatus.Started; }

    /// <summary>A committed or rolled-back transaction can be started again.</summary>
    public TransactionStatus Start()
    {
      if (document.transaction != null) throw new InvalidOperationException("Another transaction is open in the document.");
      if (status == TransactionStatus.Started) throw new InvalidOperationException("The transaction has started already.");
      document.transaction = this;
      return status = TransactionStatus.Started;
    }

    public TransactionStatus Commit()
    {
      // Commit here always gives Committed; in Revit, failure handling during commit can give
      // RolledBack or Pending instead.
      Close();
      document.undoLog.Clear();
      return status = TransactionStatus.Committed;
    }

    public TransactionStatus RollBack()
    {
      Close();
      document.UndoTo(0);
      return status = TransactionStatus.RolledBack;
    }

    private void Close()
    {
      if (status != TransactionStatus.Started) throw new InvalidOperationException("The transaction is not open.");
      if (openSubTransactions > 0) throw new InvalidOperationException("A sub-transaction is still open.");
      document.transaction = null;
    }

    /// <summary>A transaction still open is rolled back.</summary>
    public void Dispose()
    {
      if (status == TransactionStatus.Started) RollBack();
    }
  }

  /// <summary>Part of the open transaction that can be rolled back on its own.</summary>
  public class SubTransaction : IDisposable
  {
    private readonly Document document;
    private Transaction owner;
    private int mark;
    private TransactionStatus status = TransactionStatus.Uninitialized;

    public SubTransaction(Document document) { this.document = document; }

    public TransactionStatus GetStatus() { return status; }
    public bool HasStarted() { return status == TransactionStatus.Started; }

    public TransactionStatus Start()
    {
      owner = document.transaction ?? throw new InvalidOperationException("A sub-transaction can only start inside an open transaction.");
      if (status != TransactionStatus.Uninitialized) throw new InvalidOperationException("The sub-transaction has started already.");
      owner.openSubTransactions++;
      mark = document.undoLog.Count;
      return status = TransactionStatus.Started;
    }

    public TransactionStatus Commit()
    {
      Close();
      return status = TransactionStatus.Committed;
    }

    public TransactionStatus RollBack()
    {
      Close();
      document.UndoTo(mark);
      return status = TransactionStatus.RolledBack;
    }

    private void Close()
    {
      if (status != TransactionStatus.Started) throw new InvalidOperationException("The sub-transaction is not open.");
      owner.openSubTransactions--;
    }

    public void Dispose()
    {
      if (status == TransactionStatus.Started) RollBack();
    }
  }
}
