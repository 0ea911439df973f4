using System;
using System.Runtime.Serialization;
using System.Security; 
using System.Text;


namespace Ultima.Auth
{
    /// <summary>
    /// Исключение, которое возникает в случае нарушения прав доступа к операции в приложении
    /// </summary>
    [Serializable()]
    public class AuthorizationException : SecurityException
    {
        /// <summary>
        /// Stays null unless a constructor taking a user name is used, and is then serialized as
        /// null.
        /// </summary>
        private string _UserName;
        /// <summary>
        /// Stays zero when no permission ID is passed, so zero also means no permission was
        /// recorded.
        /// </summary>
        private long _PermissionID;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public AuthorizationException()
            : base("Операция не разрешена.")
        {
        }

        /// <summary>
        /// Инциализирует экземпляр исключения с заданным сообщением об ошибке
        /// </summary>
        /// <param name="message">Сообщение об ошибке</param>
        public AuthorizationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Инициализирует экземпляр исключения с заданным сообщением об ошибке и ID разрешения 
        /// </summary>
        /// <param name="message">Сообщение об ошибке</param>
        /// <param name="permissionId">ID разрешения, которого не хватило пользователю</param>
        public AuthorizationException(string message, long permissionId)
            : base(message)
        {
            PermissionID = permissionId;
        }

        /// <summary>
        /// Инциализирует экземпляр исключения с заданным сообщением об ошибке и исключением, вызвавшим данное
        /// </summary>
        /// <param name="message">Сообщение об ошибке</param>
        /// <param name="inner">Исключение, которое вызвало данное</param>
        public AuthorizationException(string message, Exception inner)
            : base(message, inner)
        {
        }


        /// <summary>
        /// Инициализирует экземпляр исключения с заданным сообщением об ошибке и именем пользователя
        /// </summary>
        /// <param name="message">Сообщения об ошибке</param>
        /// <param name="userName">Имя пользователя, для которого возникла ошибка</param>
        public AuthorizationException(string message, string userName)
            : base(message)
        {
            UserName = userName;
        }

        /// <summary>
        /// Инициализирует экземпляр исключения с заданным сообщением об ошибке, именем пользоователя и 
        /// исключением, вызвавшим данное
        /// </summary>
        /// <param name="message">Сообщение об ошибке</param>
        /// <param name="userName">Имя пользователя</param>
        /// <param name="inner">Исключение, вызвавшее данное</param>
        public AuthorizationException(string message, string userName, Exception inner)
            : base(message ?? "Операция не разрешена.", inner)
        {
            // Unlike the other constructors, this one replaces a null message with the default
            // text before passing it to the base class.
            UserName = userName;
        }

        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        /// <param name="info">Данные о сериализуемом объекте</param>
        /// <param name="context">Контекст, в котором происходит (или произошла) десериализация</param>
        protected AuthorizationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The keys must match those written in GetObjectData; a stream without them makes
            // GetString or GetInt64 throw a SerializationException.
            UserName = info.GetString("UserName");
            PermissionID = info.GetInt64("PermissionID");
        }


        /// <summary>
        /// Заполняет объект SerializationInfo данными, необходимыми для сериализации
        /// </summary>
        /// <param name="info">Данные о сериализуемом объекте</param>
        /// <param name="context">Контекст, в котором происходит (или произошла) сериализация</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data, such as the message and inner exception, is stored first; without it
            // the base deserialization constructor could not rebuild the exception.
            base.GetObjectData(info, context);
            // Without these two entries the user name and permission ID would be lost when the
            // exception crosses a process boundary.
            info.AddValue("UserName", UserName);
            info.AddValue("PermissionID", PermissionID);
        }

        /// <summary>
        /// Возвращает имя пользователя
        /// </summary>
        public string UserName { get { return _UserName; } private set { _UserName = value; } }

        /// <summary>
        /// Возвращает идентификатор разрешения для которого возникла ошибка
        /// </summary>
        public long PermissionID { get { return _PermissionID; } private set { _PermissionID = value; } }
    }
}
