/*
 * Wraps one asynchronous service call in an optional confirmation step and a completion callback.
 * Start shows Message in a confirm box when it is set, and runs the action at once when it is null
 * or empty. DoAction then raises Action with Param and the private Actioned method as its success
 * handler, and Actioned raises Teardown. The two-parameter class follows the same flow but passes
 * the service's result on to Teardown.
 */
using Carpa.Net;
using Carpa.Windows.Common;

namespace Minibusiness.Common
{
    public class Hotdog<ActionParamType>
    {
        public delegate void ActionEvent(ActionParamType param, WebServiceSucceedEventHandler onSuccess);

        public delegate void TeardownEvent();

        /// <summary>
        ///     执行操作时
        /// </summary>
        public event ActionEvent Action;

        /// <summary>
        ///     操作执行完成
        /// </summary>
        public event TeardownEvent Teardown;

        /// <summary>
        ///     确认消息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        ///     操作参数
        /// </summary>
        public ActionParamType Param { get; set; }

        #region 初使化

        public Hotdog()
        {
        }

        /// <summary>
        /// Subscribing null with += leaves an event null, so a null action makes Start do nothing
        /// and a null teardown is simply not called.
        /// </summary>
        public Hotdog(string message, ActionEvent action, ActionParamType param, TeardownEvent teardown)
        {
            Message = message;
            Action += action;
            Param = param;
            Teardown += teardown;
        }

        #endregion

        /// <summary>
        ///     开始执行
        /// </summary>
        public void Start()
        {
            if (string.IsNullOrEmpty(Message))
            {
                DoAction();
                return;
            }
            MessageBox.Confirm(Message, (result) =>
                                            {
                                                // A declined confirmation ends here, and neither
                                                // Action nor Teardown is raised.
                                                if (result)
                                                {
                                                    DoAction();
                                                }
                                            });
        }

        /// <summary>
        ///     执行操作
        /// </summary>
        private void DoAction()
        {
            // With no Action subscribed nothing runs and Teardown is never reached, because
            // Teardown is raised only from the success handler handed to Action.
            if (Action != null)
                Action(Param, this.Actioned);
        }

        /// <summary>
        ///     操作执行完成，则依次调用Teardown委托
        /// </summary>
        private void Actioned()
        {
            if (this.Teardown != null) Teardown();
        }
    }

    public class Hotdog<ActionParamType, ReturnType>
    {
        /// <summary>
        /// This class follows the same flow as the one above, but its success handler carries a
        /// ReturnType value from the service call into Teardown.
        /// </summary>
        public delegate void ActionEvent(ActionParamType param, WebServiceSucceedEventHandler<ReturnType> onSuccess);

        public delegate void TeardownEvent(ReturnType value);

        /// <summary>
        ///     执行操作时
        /// </summary>
        public event ActionEvent Action;

        /// <summary>
        ///     操作执行完成
        /// </summary>
        public event TeardownEvent Teardown;

        /// <summary>
        ///     确认消息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        ///     操作参数
        /// </summary>
        public ActionParamType Param { get; set; }

        #region 初使化

        public Hotdog()
        {
        }

        public Hotdog(string message, ActionEvent action, ActionParamType param, TeardownEvent teardown)
        {
            Message = message;
            Action += action;
            Param = param;
            Teardown += teardown;
        }

        #endregion

        /// <summary>
        ///     开始执行
        /// </summary>
        public void Start()
        {
            if (string.IsNullOrEmpty(Message))
            {
                DoAction();
                return;
            }
            MessageBox.Confirm(Message, (result) =>
            {
                if (result)
                {
                    DoAction();
                }
            });
        }

        /// <summary>
        ///     执行操作
        /// </summary>
        private void DoAction()
        {
            if (Action != null)
                Action(Param, this.Actioned);
        }

        /// <summary>
        ///     操作执行完成，则依次调用Teardown委托
        /// </summary>
        private void Actioned(ReturnType value)
        {
            // Whatever value the service passes to the success handler goes to every Teardown
            // subscriber unchanged.
            if (this.Teardown != null) Teardown(value);
        }
    }
}
