/*
 * Holds one NHibernate session factory for the process. The current session and transaction are
 * kept per HTTP request in HttpContext.Items, or in ThreadStatic fields when there is no
 * HttpContext. GetSession opens a session lazily and replaces a closed one. BeginTransaction
 * starts a transaction only when none is active, so nested begins share one transaction. Commit
 * and rollback clear the stored transaction before acting, and rollback also closes the session,
 * so the next GetSession opens a fresh one.
 */
using System;
using System.Configuration;
using System.Web;
using NHibernate;

namespace Logistics.DAL
{
    /// <summary>
    /// NHibernate 会话与事务的持有者：每个线程（Web 请求中则每个请求）一个会话和一个事务。
    /// 会话工厂按调用方配置文件中名为 "Logistics" 的连接字符串建立一次。
    /// </summary>
    public sealed class NHHelper
    {
        public const string ConnectionStringName = "Logistics";
        private const string SessionKey = "Logistics.NHSession";
        private const string TransactionKey = "Logistics.NHTransaction";

        /// <summary>
        /// Built during type initialisation, so an exception while building the factory surfaces as
        /// a TypeInitializationException on first use of NHHelper.
        /// </summary>
        public static readonly NHHelper Instance = new NHHelper();

        /// <summary>
        /// ThreadStatic fields start as null on each thread and are used only outside a web
        /// request.
        /// </summary>
        [ThreadStatic]
        private static ISession threadSession;
        [ThreadStatic]
        private static ITransaction threadTransaction;

        private readonly ISessionFactory sessionFactory;

        private NHHelper()
        {
            NHibernate.Cfg.Configuration cfg = new NHibernate.Cfg.Configuration();
            cfg.SetProperty(NHibernate.Cfg.Environment.Dialect, typeof(NHibernate.Dialect.MsSql2000Dialect).AssemblyQualifiedName);
            cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, typeof(NHibernate.Driver.SqlClientDriver).AssemblyQualifiedName);
            cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionStringName, ConnectionStringName);
            // on_close keeps one connection for the whole session instead of releasing it after
            // each transaction.
            cfg.SetProperty(NHibernate.Cfg.Environment.ReleaseConnections, "on_close");
            cfg.SetProperty(NHibernate.Cfg.Environment.Hbm2ddlKeyWords, "none");
            // Mappings come from the embedded mapping resources of the Logistics.Model assembly.
            cfg.AddAssembly("Logistics.Model");
            sessionFactory = cfg.BuildSessionFactory();
        }

        /// <summary>
        /// 配置的数据库连接字符串。
        /// </summary>
        public static string ConnectionString
        {
            // With no connection string named Logistics configured, the indexer returns null and
            // this getter throws NullReferenceException.
            get { return ConfigurationManager.ConnectionStrings[ConnectionStringName].ConnectionString; }
        }

        private ISession CurrentSession
        {
            // Within a request every call shares the session stored in that request's Items, which
            // ends with the request.
            get { return HttpContext.Current != null ? (ISession)HttpContext.Current.Items[SessionKey] : threadSession; }
            set
            {
                if (HttpContext.Current != null) HttpContext.Current.Items[SessionKey] = value;
                else threadSession = value;
            }
        }

        private ITransaction CurrentTransaction
        {
            get { return HttpContext.Current != null ? (ITransaction)HttpContext.Current.Items[TransactionKey] : threadTransaction; }
            set
            {
                if (HttpContext.Current != null) HttpContext.Current.Items[TransactionKey] = value;
                else threadTransaction = value;
            }
        }

        public ISession GetSession()
        {
            ISession session = CurrentSession;
            // A session that was closed, for example by CloseSession, is replaced rather than
            // reused.
            if (session == null || !session.IsOpen)
            {
                session = sessionFactory.OpenSession();
                CurrentSession = session;
            }
            return session;
        }

        /// <summary>
        /// 当前未结束的事务，没有则返回null。
        /// </summary>
        public ITransaction GetTransaction()
        {
            return HasOpenTransaction() ? CurrentTransaction : null;
        }

        public bool HasOpenTransaction()
        {
            ITransaction transaction = CurrentTransaction;
            // A committed or rolled-back transaction is no longer active, so a stale stored
            // reference counts as none.
            return transaction != null && transaction.IsActive;
        }

        /// <summary>
        /// 开始事务；已有未结束的事务时沿用它。
        /// </summary>
        public void BeginTransaction()
        {
            // Because an active transaction is reused, an inner Begin/Commit pair commits the
            // outer work too: commit keeps no nesting count.
            if (!HasOpenTransaction())
            {
                CurrentTransaction = GetSession().BeginTransaction();
            }
        }

        public void CommitTransaction()
        {
            ITransaction transaction = CurrentTransaction;
            // Cleared before Commit, so even a failed commit leaves no transaction stored; the
            // session stays open until CloseSession or RollbackTransaction.
            CurrentTransaction = null;
            if (transaction != null && transaction.IsActive)
            {
                transaction.Commit();
            }
        }

        /// <summary>
        /// 回滚事务并关闭会话（回滚后会话中的对象已不可信）。
        /// </summary>
        public void RollbackTransaction()
        {
            ITransaction transaction = CurrentTransaction;
            CurrentTransaction = null;
            try
            {
                if (transaction != null && transaction.IsActive)
                {
                    transaction.Rollback();
                }
            }
            finally
            {
                // finally closes the session even when Rollback throws.
                CloseSession();
            }
        }

        public void CloseSession()
        {
            ISession session = CurrentSession;
            // The slots are cleared before Close, so a throwing Close still leaves no stale
            // session or transaction stored.
            CurrentSession = null;
            CurrentTransaction = null;
            if (session != null && session.IsOpen)
            {
                session.Close();
            }
        }
    }
}
