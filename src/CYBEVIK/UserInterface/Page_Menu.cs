/*
 * Page type that adds nothing to the Page_Base behaviour.
 */
using UnityEngine;

namespace CYBEVIK.UserInterface
{
    public class Page_Menu : Page_Base
    {
    
    }
}
