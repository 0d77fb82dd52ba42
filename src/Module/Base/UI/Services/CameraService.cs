/*
 * Declares an empty CameraService class with no members or behaviour.
 */
using App.Module.Base.UI.Services;

namespace App.Module.Base.UI.Services
{
    public class CameraService
    {      
    }
}
