using System;

namespace Ultima.Server
{
    // Конфигурация таски кластера
    public interface IClusterSettings 
    {
        // Путь к сервису экспорта
        String ExportServiceUrl { get; }
    }
}
