namespace Clarity.Framework.Helper
{
    /// <summary>
    /// Extends ResponseModel with presentation settings. Every Set method changes this object in
    /// place and returns it, so one instance is built through a single chain and no copies are made
    /// along the way.
    /// </summary>
    public class ResponseExampleModel : ResponseModel
    {

        /// <summary>
        /// 指定提示类型
        /// </summary>
        /// <param name="printTipsType"></param>
        /// <returns></returns>
        public virtual ResponseExampleModel SetTipsType(ResponseTipsType printTipsType)
        {
            // Only stores the type; the matching default icon is resolved later, on the first read
            // of Icon. If Icon was already read or set, changing the type here no longer changes
            // the icon. Example: SetTipsType(Error) followed by a read of Icon yields the error
            // SVG. Reading Icon first, while the type is still the default None, caches an empty
            // icon, and a later SetTipsType(Error) leaves it empty.
            TipsType = printTipsType;
            return this;
        }

        /// <summary>
        /// 设置显示Title
        /// </summary>
        /// <param name="title">标题文字</param>
        /// <returns></returns>
        public ResponseExampleModel SetTitle(string title)
        {
            // Title is inherited from the base model. The argument is stored as given with no
            // check here, so null or empty text passes straight through to whatever renders the
            // page.
            Title = title;
            return this;
        }

        /// <summary>
        /// 设置显示内容
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public ResponseExampleModel SetContent(string content)
        {
            // Content is inherited from the base model and is overwritten on each call, so when it
            // is set twice in a chain only the second value remains.
            Content = content;
            return this;
        }

        /// <summary>
        /// 设置跳转地址
        /// </summary>
        /// <param name="url">设置需要跳转的地址</param>
        /// <returns></returns>
        public ResponseExampleModel SetUrl(string url)
        {
            // Url is inherited from the base model and is the jump target paired with TimeOut.
            // This method only records the string, with no validation, trimming or encoding.
            Url = url;
            return this;
        }

        /// <summary>
        /// 指定显示多少毫秒后跳转Url地址
        /// </summary>
        /// <param name="timeOut">单位：毫秒</param>
        /// <returns></returns>
        public ResponseExampleModel SetTimeOut(long timeOut)
        {
            // Per the parameter doc the value is in milliseconds, so 3000 means a jump after three
            // seconds. The long is stored unchanged; this method itself does not check zero or
            // negative values.
            TimeOut = timeOut;
            return this;
        }

        /// <summary>
        /// 设置返回首页的链接
        /// </summary>
        /// <param name="homeUrl"></param>
        /// <returns></returns>
        public virtual ResponseModel SetHomeUrl(string homeUrl)
        {
            // Unlike the neighbouring setters, this one is declared to return ResponseModel. A
            // chain that continues after it can reach only members visible on the base type unless
            // the result is cast back to ResponseExampleModel. HomeUrl keeps its default of "/"
            // when this is never called.
            HomeUrl = homeUrl;
            return this;
        }

        /// <summary>
        /// 设置版权名称
        /// </summary>
        /// <param name="copyrightName"></param>
        /// <returns></returns>
        public virtual ResponseExampleModel SetCopyrightName(string copyrightName)
        {
            CopyrightName = copyrightName;
            return this;
        }
        /// <summary>
        /// 设置版权连接
        /// </summary>
        /// <param name="copyrightUrl"></param>
        /// <returns></returns>
        public virtual ResponseExampleModel SetCopyrightUrl(string copyrightUrl)
        {
            CopyrightUrl = copyrightUrl;
            return this;
        }

        /// <summary>
        /// 设置页面背景
        /// </summary>
        /// <param name="bodyBackGround"></param>
        /// <returns></returns>
        public virtual ResponseExampleModel SetBodyBackGround(string bodyBackGround)
        {
            // Accepts any CSS background string, for example "#ff0000" or "red" as the property
            // doc shows. The default is empty, and the text is stored without any parsing.
            BodyBackGround = bodyBackGround;
            return this;
        }

        /// <summary>
        /// 设置边框圆角大小
        /// </summary>
        /// <param name="borderRadius"></param>
        /// <returns></returns>
        public virtual ResponseExampleModel SetBorderRadius(string borderRadius)
        {
            // BorderRadius is a string, so the unit travels with the value: the default is "5px",
            // and passing "10px" replaces it as is.
            BorderRadius = borderRadius;
            return this;
        }

        /// <summary>
        /// 描述图标的svg内容 ( 直接从ICON在线字体库复制出来即可放到这里面 ) 
        /// </summary>
        public virtual string Icon
        {
            // A read either returns the stored value, once IsSetIcon is true, or falls through to
            // compute a default from the current TipsType.
            get
            {
                if (IsSetIcon) return _Icon;
                // The private overload assigns through the setter, which raises IsSetIcon, so the
                // default is computed at most once per instance. Later reads return the cached
                // string even after TipsType changes. For a type with no case in the switch, the
                // cached value is the empty string.
                return SetIcon(TipsType)._Icon;
            }
            set
            {
                // Any assignment, including an empty string or null, counts as set and switches
                // off the automatic default for the rest of the object's life.
                IsSetIcon = true;
                _Icon = value;
            }
        }
        /// <summary>
        /// Backing store for Icon. Its initial empty value is never returned by the getter until
        /// IsSetIcon is true, because an unset read goes through the TipsType default instead.
        /// </summary>
        private string _Icon = string.Empty;
        /// <summary>
        /// Separates "not chosen yet" from a deliberately chosen empty icon, which would otherwise
        /// look the same in _Icon. It is raised only by the Icon setter, which both SetIcon
        /// overloads go through.
        /// </summary>
        private bool IsSetIcon = false;

        /// <summary>
        /// 自定义svg图标地址
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        public virtual ResponseExampleModel SetIcon(string icon)
        {
            // Public overload for a custom icon. Because it goes through the property setter, the
            // given value takes precedence over the TipsType default, whether this is called
            // before or after SetTipsType.
            Icon = icon;
            return this;
        }

        /// <summary>
        /// 设置Icon地址
        /// </summary>
        /// <param name="printTipsType"></param>
        /// <returns></returns>
        private ResponseExampleModel SetIcon(ResponseTipsType printTipsType)
        {
            // Starts empty, so any tips type without a case below, such as the default None, ends
            // up with an empty icon once the getter triggers this method.
            var icon = "";
            // Each handled case picks a fixed data URI with media type image/svg+xml and a base64
            // payload, which a browser can use directly as an image source without any extra
            // request.
            switch (printTipsType)
            {
                case ResponseTipsType.Error:
                    // Built-in icon for ResponseTipsType.Error.
                    icon = "data:image/svg+xml;base64,PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0iVVRGLTgiIHN0YW5kYWxvbmU9Im5vIj8+Cjxzdmcgd2lkdGg9IjEwMDBweCIgaGVpZ2h0PSIxMDAwcHgiIHZpZXdCb3g9IjAgMCAxMDAwIDEwMDAiIHZlcnNpb249IjEuMSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIiB4bWxuczp4bGluaz0iaHR0cDovL3d3dy53My5vcmcvMTk5OS94bGluayI+CiAgICA8IS0tIEdlbmVyYXRvcjogU2tldGNoIDMuNy4xICgyODIxNSkgLSBodHRwOi8vd3d3LmJvaGVtaWFuY29kaW5nLmNvbS9za2V0Y2ggLS0+CiAgICA8dGl0bGU+R3JvdXAgMzwvdGl0bGU+CiAgICA8ZGVzYz5DcmVhdGVkIHdpdGggU2tldGNoLjwvZGVzYz4KICAgIDxkZWZzPjwvZGVmcz4KICAgIDxnIGlkPSJQYWdlLTIiIHN0cm9rZT0ibm9uZSIgc3Ryb2tlLXdpZHRoPSIxIiBmaWxsPSJub25lIiBmaWxsLXJ1bGU9ImV2ZW5vZGQiPgogICAgICAgIDxnIGlkPSJHcm91cC0zIj4KICAgICAgICAgICAgPHBhdGggZD0iTTgxMS43NjY2MDYsMjk2LjYwNzAyOSBDNzI1LjUxNjQwNCwyOTYuNjA3MDI5IDY1NS42NTc2NDMsMjI2Ljc0ODI2OSA2NTUuNjU3NjQzLDE0MC40OTgwNjYgQzY1NS42NTc2NDMsMTAxLjY2NTk2MSA2NzAuMzkwNDI2LDY2LjU0MTQ0NSA2OTMuOTA0MzM5LDM5LjIyMjM3NjkgQzYzNC4wOTUwOTIsMTMuOTUyMjM4OSA1NjguNDMxNzYsMCA0OTkuNTQ4NjgxLDAgQzIyMy42MjYwODksMCAwLDIyMy43MjM2NTcgMCw0OTkuNTQ4NjggQzAsNzc1LjQ3MTI3MSAyMjMuNjI2MDg5LDk5OS4wOTczNjEgNDk5LjU0ODY4MSw5OTkuMDk3MzYxIEM3NzUuNDcxMjczLDk5OS4wOTczNjEgOTk5LjA5NzM2Miw3NzUuNDcxMjcyIDk5OS4wOTczNjEsNDk5LjU0ODY4IEM5OTkuMDk3MzYxLDQwNS45ODA4NzEgOTcyLjg1MTU0MSwzMTguNjU3NDIgOTI4LjA2Nzc4MywyNDMuNzI1MTE3IEM4OTkuNDgwMzI5LDI3NS45MjI1OTEgODU4LjIwOTAyMiwyOTYuNjA3MDI4IDgxMS43NjY2MDYsMjk2LjYwNzAyOSBaIiBpZD0iU2hhcGUiIGZpbGw9IiNGRkM0QzgiPjwvcGF0aD4KICAgICAgICAgICAgPHBhdGggZD0iTTIzOC42NzUyOTEsNzY3LjI1NjkxNiBDMjMyLjQ2ODcxNyw3ODAuNDcwNzYgMjM4LjE0ODQ0NCw3OTYuMjIyMTkzIDI1MS4zNTU2NTUsODAyLjQwNDEzMSBDMjY0LjQ3ODUzMyw4MDguNTYyMzc5IDI4MC4yMjE0MzgsODAyLjkzMTkyNyAyODYuNDU1NDkxLDc4OS43NzMwNDEgQzI4OS4wOTkyMDcsNzg0LjI0OTY2NCAzNTIuMzI5NTEzLDY1NC45NDE2MDkgNDk5LjA5ODQxNCw2NTQuOTQxNjA5IEM2NTkuMjQwMzUxLDY1NC45NDE2MDkgNzA4Ljg2OTI1Nyw3ODQuMTcxMDE1IDcxMC45MjkyNzEsNzg5LjY2NTAxOCBDNzE1Ljk3NDEyNiw4MDMuMzMxOCA3MzEuMDgxMjEyLDgxMC4zMDg3NDggNzQ0Ljc4Nzc5Miw4MDUuMzkyNzYyIEM3NTguNDQ2MDQ2LDgwMC4zOTYyMzIgNzY1LjUyMjQ4OCw3ODUuMzMxNzg2IDc2MC41ODA5MTcsNzcxLjY0MTMxNiBDNzU5Ljk0OTgzNyw3NjkuOTgwMjI4IDY5Ny4xMzgzNTcsNjAyLjExMjc2NCA0OTkuMDk4NDEzLDYwMi4xMTI3NjQgQzMxOC4yMDI4MjksNjAyLjExMjc2NCAyNDEuODIwMjcxLDc2MC41MTk3MDMgMjM4LjY3NTI5MSw3NjcuMjU2OTE2IiBpZD0iU2hhcGUiIGZpbGw9IiNGRjg5OTIiPjwvcGF0aD4KICAgICAgICAgICAgPGcgaWQ9Ikdyb3VwIiB0cmFuc2Zvcm09InRyYW5zbGF0ZSgyNjcuMzg4ODEzLCAzNDAuNTc5MTgxKSIgZmlsbD0iI0ZGODk5MiI+CiAgICAgICAgICAgICAgICA8cGF0aCBkPSJNNjcuODM0NzY4MiwxMzUuNjQ2MTQ5IEMxMDUuMjk4ODc2LDEzNS42NDYxNDkgMTM1LjY2OTUzNiwxMDUuMjgwNzI1IDEzNS42Njk1MzYsNjcuODIzMDc0NyBDMTM1LjY2OTUzNiwzMC4zNjU0MjQ5IDEwNS4yOTg4NzYsMCA2Ny44MzQ3NjgyLDAgQzMwLjM3MDY2MDIsMCAwLDMwLjM2NTQyNDkgMCw2Ny44MjMwNzQ3IEMwLDEwNS4yODA3MjUgMzAuMzcwNjYwMiwxMzUuNjQ2MTQ5IDY3LjgzNDc2ODIsMTM1LjY0NjE0OSBaIiBpZD0iT3ZhbC0xIj48L3BhdGg+CiAgICAgICAgICAgICAgICA8ZWxsaXBzZSBpZD0iT3ZhbC0xLUNvcHkiIGN4PSIzOTYuNzAzNDkiIGN5PSI2Ny44MjMwNzQ3IiByeD0iNjcuODM0NzY4MiIgcnk9IjY3LjgyMzA3NDciPjwvZWxsaXBzZT4KICAgICAgICAgICAgPC9nPgogICAgICAgICAgICA8ZyBpZD0iR3JvdXAtMiIgdHJhbnNmb3JtPSJ0cmFuc2xhdGUoNjcxLjMxNDc0MSwgMC4wMDAwMDApIj4KICAgICAgICAgICAgICAgIDxwYXRoIGQ9Ik0xNDAuNTgyOTcyLDAgQzYzLjAxNjMzMSwwIDAuMDg0OTA2MjM3Myw2Mi45MzE0MjU3IDAuMDg0OTA1MjYxNCwxNDAuNDk4MDY2IEMwLjA4NDkwNDI4NTYsMjE4LjA2NDcwNiA2My4wMTYzMzEsMjgwLjk5NjEzMiAxNDAuNTgyOTcyLDI4MC45OTYxMzMgQzIxOC4xNDk2MTMsMjgwLjk5NjEzNCAyODEuMDgxMDM4LDIxOC4wNjQ3MDcgMjgxLjA4MTAzOCwxNDAuNDk4MDY2IEMyODEuMDgxMDM4LDYyLjkzMTQyNDggMjE4LjE0OTYxMiwwIDE0MC41ODI5NzIsMCBMMTQwLjU4Mjk3MiwwIFoiIGlkPSJTaGFwZSIgZmlsbD0iI0ZGODk5MiI+PC9wYXRoPgogICAgICAgICAgICAgICAgPHBhdGggZD0iTTE0MC44NzgwOSwyMjcuMDM0MzMxIEMxMzIuOTM0MzA3LDIyNy4wMzQzMzEgMTI2LjQ5NDAyNCwyMjAuNjA4MjQgMTI2LjQ5NDAyNCwyMTIuNjgwNzUgQzEyNi40OTQwMjQsMjA0Ljc1MjI3OCAxMzIuOTM0MzA3LDE5OC4zMjUyMDMgMTQwLjg3ODA5LDE5OC4zMjUyMDMgQzE0OC44MjE4NzIsMTk4LjMyNTIwMyAxNTUuMjYyMTU1LDIwNC43NTIyNzggMTU1LjI2MjE1NSwyMTIuNjgwNzUgQzE1NS4yNjIxNTUsMjIwLjYwODI0IDE0OC44MjE4NzIsMjI3LjAzNDMzMSAxNDAuODc4MDksMjI3LjAzNDMzMSBMMTQwLjg3ODA5LDIyNy4wMzQzMzEgWiIgaWQ9IlBhdGgiIGZpbGw9IiNGRkZGRkYiPjwvcGF0aD4KICAgICAgICAgICAgICAgIDxwYXRoIGQ9Ik0xNDAuODc4MDksMTc5LjE4NjIyMiBDMTMyLjkzNDMwNywxNzkuMTg2MjIyIDEyNi40OTQwMjQsMTcyLjc2MDEzMSAxMjYuNDk0MDI0LDE2NC44MzE2NTggTDEyNi40OTQwMjQsNjkuMTM1NDQwMyBDMTI2LjQ5NDAyNCw2MS4yMDc5NTA4IDEzMi45MzQzMDcsNTQuNzgwODc2NSAxNDAuODc4MDksNTQuNzgwODc2NSBDMTQ4LjgyMTg3Miw1NC43ODA4NzY1IDE1NS4yNjIxNTUsNjEuMjA3OTUwOCAxNTUuMjYyMTU1LDY5LjEzNTQ0MDMgTDE1NS4yNjIxNTUsMTY0LjgzMTY1OCBDMTU1LjI2MjE1NSwxNzIuNzYwMTMxIDE0OC44MjE4NzIsMTc5LjE4NjIyMiAxNDAuODc4MDksMTc5LjE4NjIyMiBaIiBpZD0iUGF0aCIgZmlsbD0iI0ZGRkZGRiI+PC9wYXRoPgogICAgICAgICAgICA8L2c+CiAgICAgICAgPC9nPgogICAgPC9nPgo8L3N2Zz4=";
                    break;
                case ResponseTipsType.Success:
                    // Built-in icon for ResponseTipsType.Success.
                    icon = "data:image/svg+xml;base64,PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0iVVRGLTgiIHN0YW5kYWxvbmU9Im5vIj8+Cjxzdmcgd2lkdGg9IjEwMDBweCIgaGVpZ2h0PSIxMDAwcHgiIHZpZXdCb3g9IjAgMCAxMDAwIDEwMDAiIHZlcnNpb249IjEuMSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIiB4bWxuczp4bGluaz0iaHR0cDovL3d3dy53My5vcmcvMTk5OS94bGluayI+CiAgICA8IS0tIEdlbmVyYXRvcjogU2tldGNoIDMuNy4xICgyODIxNSkgLSBodHRwOi8vd3d3LmJvaGVtaWFuY29kaW5nLmNvbS9za2V0Y2ggLS0+CiAgICA8dGl0bGU+R3JvdXAgMjwvdGl0bGU+CiAgICA8ZGVzYz5DcmVhdGVkIHdpdGggU2tldGNoLjwvZGVzYz4KICAgIDxkZWZzPjwvZGVmcz4KICAgIDxnIGlkPSJQYWdlLTEiIHN0cm9rZT0ibm9uZSIgc3Ryb2tlLXdpZHRoPSIxIiBmaWxsPSJub25lIiBmaWxsLXJ1bGU9ImV2ZW5vZGQiPgogICAgICAgIDxnIGlkPSJHcm91cC0yIj4KICAgICAgICAgICAgPHBhdGggZD0iTTkyOC40MjQwNDksMjQzLjgxODY3OSBDODk5LjgyNTYyMiwyNzYuMDI4NTEyIDg1OC41Mzg0NzEsMjk2LjcyMDg5IDgxMi4wNzgyMjcsMjk2LjcyMDg5MSBDNzI1Ljc5NDkxNSwyOTYuNzIwODkxIDY1NS45MDkzMzcsMjI2LjgzNTMxMyA2NTUuOTA5MzM3LDE0MC41NTIgQzY1NS45MDkzMzcsMTAxLjcwNDk4OSA2NzAuNjQ3Nzc2LDY2LjU2Njk4ODkgNjk0LjE3MDcxNSwzOS4yMzc0MzM2IEM2MzQuMzM4NTA5LDEzLjk1NzU5NDkgNTY4LjY0OTk2OSw1LjY4NDM0MTg5ZS0xNCA0OTkuNzQwNDQ3LDUuNjg0MzQxODllLTE0IEMyMjMuNzExOTM0LDUuNjg0MzQxODllLTE0IDAsMjIzLjgwOTU0IDAsNDk5Ljc0MDQ0NyBDMCw3NzUuNzY4OTU5IDIyMy43MTE5MzQsOTk5LjQ4MDg5NCA0OTkuNzQwNDQ3LDk5OS40ODA4OTQgQzc3NS43Njg5NjEsOTk5LjQ4MDg5NCA5OTkuNDgwODk1LDc3NS43Njg5NiA5OTkuNDgwODk0LDQ5OS43NDA0NDcgQzk5OS40ODA4OTQsNDA2LjEzNjcxOCA5NzMuMjI1LDMxOC43Nzk3NDYgOTI4LjQyNDA0OSwyNDMuODE4Njc5IEw5MjguNDI0MDQ5LDI0My44MTg2NzkgWiIgaWQ9IlNoYXBlIiBmaWxsPSIjRTNGQ0Q5Ij48L3BhdGg+CiAgICAgICAgICAgIDxwYXRoIGQ9Ik04MTIuMDc4MjI3LDAuMTk1MjExMTY2IEM3MzQuNDgxODA5LDAuMTk1MjExMTY2IDY3MS41MjYyMjYsNjMuMTUwNzk1IDY3MS41MjYyMjUsMTQwLjc0NzIxMSBDNjcxLjUyNjIyNCwyMTguMzQzNjI4IDczNC40ODE4MDksMjgxLjI5OTIxMiA4MTIuMDc4MjI3LDI4MS4yOTkyMTMgQzg4OS42NzQ2NDQsMjgxLjI5OTIxNCA5NTIuNjMwMjI3LDIxOC4zNDM2MjkgOTUyLjYzMDIyNywxNDAuNzQ3MjExIEM5NTIuNjMwMjI3LDYzLjE1MDc5NCA4ODkuNjc0NjQzLDAuMTk1MjExMTY2IDgxMi4wNzgyMjcsMC4xOTUyMTExNjYgTDgxMi4wNzgyMjcsMC4xOTUyMTExNjYgWiBNODk0LjM1OTcxLDEwMi4xOTMwMTcgTDc5Ni45NDkzNjUsMTk5LjYwMzM2MiBDNzkxLjM4NTg0OCwyMDUuMTY2ODc5IDc4Mi4zMDg1MzEsMjA1LjE2Njg3OSA3NzYuODQyNjIxLDE5OS42MDMzNjIgTDcyOS43OTY3NDIsMTUyLjU1NzQ4NCBDNzI0LjIzMzIyNiwxNDYuOTkzOTY4IDcyNC4yMzMyMjYsMTM3LjkxNjY1MSA3MjkuNzk2NzQyLDEzMi40NTA3MzkgQzczNS4zNjAyNTksMTI2Ljg4NzIyMyA3NDQuNDM3NTc2LDEyNi44ODcyMjMgNzQ5LjkwMzQ4NywxMzIuNDUwNzM5IEw3ODEuNTI3Njg4LDE2NC4wNzQ5MzkgQzc4NC40NTU4NTQsMTY3LjAwMzEwNiA3ODkuMjM4NTI2LDE2Ny4wMDMxMDYgNzkyLjE2NjY5MywxNjQuMDc0OTM5IEw4NzQuMTU1MzYsODIuMDg2MjcyMiBDODc5LjcxODg3Nyw3Ni41MjI3NTU1IDg4OC43OTYxOTMsNzYuNTIyNzU1NSA4OTQuMjYyMTA1LDgyLjA4NjI3MjIgQzg5OS45MjMyMjcsODcuNTUyMTgyOSA4OTkuOTIzMjI3LDk2LjYyOTQ5OTcgODk0LjM1OTcxLDEwMi4xOTMwMTcgTDg5NC4zNTk3MSwxMDIuMTkzMDE3IFoiIGlkPSJTaGFwZSIgZmlsbD0iIzlBRDM4OCI+PC9wYXRoPgogICAgICAgICAgICA8ZyBpZD0iR3JvdXAiIHRyYW5zZm9ybT0idHJhbnNsYXRlKDIyMi41MzY0MTMsIDM0MC43MDk5MjMpIiBmaWxsPSIjOUFEMzg4Ij4KICAgICAgICAgICAgICAgIDxlbGxpcHNlIGlkPSJPdmFsLTEiIGN4PSIxMTIuODE1ODU0IiBjeT0iNjcuODQ5MTEwNyIgcng9IjY3Ljg2MDgwODYiIHJ5PSI2Ny44NDkxMTA3Ij48L2VsbGlwc2U+CiAgICAgICAgICAgICAgICA8ZWxsaXBzZSBpZD0iT3ZhbC0xLUNvcHkiIGN4PSI0NDEuODEwODIyIiBjeT0iNjcuODQ5MTEwNyIgcng9IjY3Ljg2MDgwODYiIHJ5PSI2Ny44NDkxMTA3Ij48L2VsbGlwc2U+CiAgICAgICAgICAgICAgICA8cGF0aCBkPSJNMi42OTM5MDc4LDI5Ny42NDEwMDEgQy0zLjgzODA1MzI3LDI4My43MDk5NjMgMi4xMzk0MzkzMiwyNjcuMTAzNjA2IDE2LjAzOTA1MjksMjYwLjU4NjEzNyBDMjkuODQ5OTExOSwyNTQuMDkzNjQ0IDQ2LjQxODE1NTIsMjYwLjAyOTY5NCA1Mi45NzkwMzU2LDI3My45MDI3OTEgQzU1Ljc2MTM1MTQsMjc5LjcyNTk1NSAxMjIuMzA2NTc0LDQxNi4wNTIzMjcgMjc2Ljc2OTk5Miw0MTYuMDUyMzI3IEM0NDUuMzA3NTQxLDQxNi4wNTIzMjcgNDk3LjUzODI5NywyNzkuODA4ODczIDQ5OS43MDYzMDgsMjc0LjAxNjY3NyBDNTA1LjAxNTY0NSwyNTkuNjA4MTE4IDUyMC45MTQ3MzcsMjUyLjI1MjQ5IDUzNS4zMzk4OTksMjU3LjQzNTI5NiBDNTQ5LjcxNDIwMiwyNjIuNzAzMDE3IDU1Ny4xNjE2MzQsMjc4LjU4NTEgNTUxLjk2MDk5NiwyOTMuMDE4NjMzIEM1NTEuMjk2ODMsMjk0Ljc2OTg3OCA0ODUuMTkyMzkxLDQ3MS43NDg1MDcgMjc2Ljc2OTk5MSw0NzEuNzQ4NTA3IEM4Ni4zOTA3NjE1LDQ3MS43NDg1MDcgNi4wMDM3NjY3LDMwNC43NDM4ODIgMi42OTM5MDc4LDI5Ny42NDEwMDEgWiIgaWQ9IlNoYXBlIj48L3BhdGg+CiAgICAgICAgICAgIDwvZz4KICAgICAgICA8L2c+CiAgICA8L2c+Cjwvc3ZnPg==";
                    break;
                case ResponseTipsType.Info:
                    // Built-in icon for ResponseTipsType.Info.
                    icon = "data:image/svg+xml;base64,PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0iVVRGLTgiIHN0YW5kYWxvbmU9Im5vIj8+Cjxzdmcgd2lkdGg9IjEwMDBweCIgaGVpZ2h0PSIxMDAwcHgiIHZpZXdCb3g9IjAgMCAxMDAwIDEwMDAiIHZlcnNpb249IjEuMSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIiB4bWxuczp4bGluaz0iaHR0cDovL3d3dy53My5vcmcvMTk5OS94bGluayI+CiAgICA8IS0tIEdlbmVyYXRvcjogU2tldGNoIDMuNy4xICgyODIxNSkgLSBodHRwOi8vd3d3LmJvaGVtaWFuY29kaW5nLmNvbS9za2V0Y2ggLS0+CiAgICA8dGl0bGU+R3JvdXAgMzwvdGl0bGU+CiAgICA8ZGVzYz5DcmVhdGVkIHdpdGggU2tldGNoLjwvZGVzYz4KICAgIDxkZWZzPjwvZGVmcz4KICAgIDxnIGlkPSJQYWdlLTMiIHN0cm9rZT0ibm9uZSIgc3Ryb2tlLXdpZHRoPSIxIiBmaWxsPSJub25lIiBmaWxsLXJ1bGU9ImV2ZW5vZGQiPgogICAgICAgIDxnIGlkPSJHcm91cC0zIj4KICAgICAgICAgICAgPHBhdGggZD0iTTgxMS43NjY2MDYsMjk2LjYwNzAyOSBDNzI1LjUxNjQwNCwyOTYuNjA3MDI5IDY1NS42NTc2NDMsMjI2Ljc0ODI2OSA2NTUuNjU3NjQzLDE0MC40OTgwNjYgQzY1NS42NTc2NDMsMTAxLjY2NTk2MSA2NzAuMzkwNDI2LDY2LjU0MTQ0NSA2OTMuOTA0MzM5LDM5LjIyMjM3NjkgQzYzNC4wOTUwOTIsMTMuOTUyMjM4OSA1NjguNDMxNzYsMCA0OTkuNTQ4NjgxLDAgQzIyMy42MjYwODksMCAwLDIyMy43MjM2NTcgMCw0OTkuNTQ4NjggQzAsNzc1LjQ3MTI3MSAyMjMuNjI2MDg5LDk5OS4wOTczNjEgNDk5LjU0ODY4MSw5OTkuMDk3MzYxIEM3NzUuNDcxMjczLDk5OS4wOTczNjEgOTk5LjA5NzM2Miw3NzUuNDcxMjcyIDk5OS4wOTczNjEsNDk5LjU0ODY4IEM5OTkuMDk3MzYxLDQwNS45ODA4NzEgOTcyLjg1MTU0MSwzMTguNjU3NDIgOTI4LjA2Nzc4MywyNDMuNzI1MTE3IEM4OTkuNDgwMzI5LDI3NS45MjI1OTEgODU4LjIwOTAyMiwyOTYuNjA3MDI4IDgxMS43NjY2MDYsMjk2LjYwNzAyOSBaIiBpZD0iU2hhcGUiIGZpbGw9IiNBNURCRkYiPjwvcGF0aD4KICAgICAgICAgICAgPGcgaWQ9Ikdyb3VwLTIiIHRyYW5zZm9ybT0idHJhbnNsYXRlKDY3MS4zMTQ3NDEsIDAuMDAwMDAwKSI+CiAgICAgICAgICAgICAgICA8cGF0aCBkPSJNMTQwLjU4Mjk3MiwwIEM2My4wMTYzMzEsMCAwLjA4NDkwNjIzNzMsNjIuOTMxNDI1NyAwLjA4NDkwNTI2MTQsMTQwLjQ5ODA2NiBDMC4wODQ5MDQyODU2LDIxOC4wNjQ3MDYgNjMuMDE2MzMxLDI4MC45OTYxMzIgMTQwLjU4Mjk3MiwyODAuOTk2MTMzIEMyMTguMTQ5NjEzLDI4MC45OTYxMzQgMjgxLjA4MTAzOCwyMTguMDY0NzA3IDI4MS4wODEwMzgsMTQwLjQ5ODA2NiBDMjgxLjA4MTAzOCw2Mi45MzE0MjQ4IDIxOC4xNDk2MTIsMCAxNDAuNTgyOTcyLDAgTDE0MC41ODI5NzIsMCBaIiBpZD0iU2hhcGUiIGZpbGw9IiM1RUI3RjMiPjwvcGF0aD4KICAgICAgICAgICAgICAgIDxwYXRoIGQ9Ik0xNDAuODc4MDksMjI3LjAzNDMzMSBDMTMyLjkzNDMwNywyMjcuMDM0MzMxIDEyNi40OTQwMjQsMjIwLjYwODI0IDEyNi40OTQwMjQsMjEyLjY4MDc1IEMxMjYuNDk0MDI0LDIwNC43NTIyNzggMTMyLjkzNDMwNywxOTguMzI1MjAzIDE0MC44NzgwOSwxOTguMzI1MjAzIEMxNDguODIxODcyLDE5OC4zMjUyMDMgMTU1LjI2MjE1NSwyMDQuNzUyMjc4IDE1NS4yNjIxNTUsMjEyLjY4MDc1IEMxNTUuMjYyMTU1LDIyMC42MDgyNCAxNDguODIxODcyLDIyNy4wMzQzMzEgMTQwLjg3ODA5LDIyNy4wMzQzMzEgTDE0MC44NzgwOSwyMjcuMDM0MzMxIFoiIGlkPSJQYXRoIiBmaWxsPSIjRkZGRkZGIj48L3BhdGg+CiAgICAgICAgICAgICAgICA8cGF0aCBkPSJNMTQwLjg3ODA5LDE3OS4xODYyMjIgQzEzMi45MzQzMDcsMTc5LjE4NjIyMiAxMjYuNDk0MDI0LDE3Mi43NjAxMzEgMTI2LjQ5NDAyNCwxNjQuODMxNjU4IEwxMjYuNDk0MDI0LDY5LjEzNTQ0MDMgQzEyNi40OTQwMjQsNjEuMjA3OTUwOCAxMzIuOTM0MzA3LDU0Ljc4MDg3NjUgMTQwLjg3ODA5LDU0Ljc4MDg3NjUgQzE0OC44MjE4NzIsNTQuNzgwODc2NSAxNTUuMjYyMTU1LDYxLjIwNzk1MDggMTU1LjI2MjE1NSw2OS4xMzU0NDAzIEwxNTUuMjYyMTU1LDE2NC44MzE2NTggQzE1NS4yNjIxNTUsMTcyLjc2MDEzMSAxNDguODIxODcyLDE3OS4xODYyMjIgMTQwLjg3ODA5LDE3OS4xODYyMjIgWiIgaWQ9IlBhdGgiIGZpbGw9IiNGRkZGRkYiPjwvcGF0aD4KICAgICAgICAgICAgPC9nPgogICAgICAgICAgICA8cGF0aCBkPSJNMzI1LjMxNDc0NCwzMDguNDc0MDU2IEMzMTguMTIxNTk1LDMwMS4yODAzMTkgMzA2LjQ1MzgzMiwzMDEuMjgwMzE5IDI5OS4yNjc3NDMsMzA4LjQ3NDA1NiBDMjkyLjA3MTY1MywzMTUuNjY4MzgyIDI5Mi4wNzE2NTMsMzI3LjMzMDg1IDI5OS4yNjc3NDMsMzM0LjUyNzUyOCBMMzI1LjMxNDc0NCwzNjAuNTc0NTI5IEMzMzIuNTEwODM0LDM2Ny43Njk0NDMgMzQ0LjE2ODU5NiwzNjcuNzY5NDQzIDM1MS4zNjUyNzUsMzYwLjU3NDUyOSBDMzU4LjU1ODQyNCwzNTMuMzg0MzIyIDM1OC41NTg0MjQsMzQxLjcyMzYxOSAzNTEuMzY1Mjc1LDMzNC41Mjc1MjggTDMyNS4zMTQ3NDQsMzA4LjQ3NDA1NiBMMzI1LjMxNDc0NCwzMDguNDc0MDU2IEwzMjUuMzE0NzQ0LDMwOC40NzQwNTYgWiBNNjc1LjMxNjQyNywzMDguNDc0MDU2IEw2NDkuMjY4MjUsMzM0LjUyNzUyOCBDNjQyLjA3MzkyNCwzNDEuNzIzNjE5IDY0Mi4wNzM5MjQsMzUzLjM4NDMyMiA2NDkuMjY4MjUsMzYwLjU3NDUyOSBDNjU2LjQ1NDMzOSwzNjcuNzY5NDQzIDY2OC4xMTkxNiwzNjcuNzY5NDQzIDY3NS4zMTY0MjcsMzYwLjU3NDUyOSBMNzAxLjM2MjI1MSwzMzQuNTI3NTI4IEM3MDguNTYwMTA3LDMyNy4zMzE0MzggNzA4LjU2MDEwNywzMTUuNjY4OTcxIDcwMS4zNjIyNTEsMzA4LjQ3NDA1NiBDNjk0LjE3MDg2NywzMDEuMjgzODQ5IDY4Mi41MTA3NTMsMzAxLjI4Mzg0OSA2NzUuMzE2NDI3LDMwOC40NzQwNTYgTDY3NS4zMTY0MjcsMzA4LjQ3NDA1NiBMNjc1LjMxNjQyNywzMDguNDc0MDU2IFogTTI3OS4yNjQzNTMsNDU0LjI2MjU0NyBMMjQyLjQyMjAzOSw0NTQuMjYyNTQ3IEMyMzIuMjQ5MTQ4LDQ1NC4yNjI1NDcgMjI0LDQ2Mi41MDk5MzEgMjI0LDQ3Mi42ODI4MjEgQzIyNCw0ODIuODU4NjUzIDIzMi4yNDg1Niw0OTEuMTA0ODYgMjQyLjQyMjAzOSw0OTEuMTA0ODYgTDI3OS4yNjQzNTMsNDkxLjEwNDg2IEMyODkuNDM3MjQzLDQ5MS4xMDQ4NiAyOTcuNjgzNDUsNDgyLjg1ODY1MyAyOTcuNjgzNDUsNDcyLjY4MjgyMSBDMjk3LjY4MzQ1LDQ2Mi41MTA1MTkgMjg5LjQzNzI0Myw0NTQuMjYyNTQ3IDI3OS4yNjQzNTMsNDU0LjI2MjU0NyBMMjc5LjI2NDM1Myw0NTQuMjYyNTQ3IEwyNzkuMjY0MzUzLDQ1NC4yNjI1NDcgWiBNNzU4LjIwOTcyLDQ1NC4yNjI1NDcgTDcyMS4zNjc5OTUsNDU0LjI2MjU0NyBDNzExLjE5NTY5Myw0NTQuMjYyNTQ3IDcwMi45NDY1NDQsNDYyLjUwOTkzMSA3MDIuOTQ2NTQ0LDQ3Mi42ODI4MjEgQzcwMi45NDY1NDQsNDgyLjg1ODY1MyA3MTEuMTk1NjkzLDQ5MS4xMDQ4NiA3MjEuMzY3OTk1LDQ5MS4xMDQ4NiBMNzU4LjIwOTcyLDQ5MS4xMDQ4NiBDNzY4LjM4MjAyMiw0OTEuMTA0ODYgNzc2LjYzNDExMyw0ODIuODU4NjUzIDc3Ni42MzQxMTMsNDcyLjY4MjgyMSBDNzc2LjYzNDExMyw0NjIuNTEwNTE5IDc2OC4zODIwMjMsNDU0LjI2MjU0NyA3NTguMjA5NzIsNDU0LjI2MjU0NyBMNzU4LjIwOTcyLDQ1NC4yNjI1NDcgTDc1OC4yMDk3Miw0NTQuMjYyNTQ3IFogTTQ4MS44OTU2MDUsMjQyLjQyMTQ1MSBMNDgxLjg5NTYwNSwyNzkuMjYyNTg4IEM0ODEuODk1NjA1LDI4OS40MzY2NTUgNDkwLjE0MDYzNSwyOTcuNjgxNjg1IDUwMC4zMTM1MjYsMjk3LjY4MTY4NSBDNTEwLjQ4NjQxNywyOTcuNjgxNjg1IDUxOC43Mzc5MTksMjg5LjQzNjY1NSA1MTguNzM3OTE5LDI3OS4yNjI1ODggTDUxOC43Mzc5MTksMjQyLjQyMTQ1MSBDNTE4LjczNzkxOSwyMzIuMjQ4NTYgNTEwLjQ4NjQxNywyMjQgNTAwLjMxMzUyNiwyMjQgQzQ5MC4xNDA2MzUsMjI0IDQ4MS44OTU2MDUsMjMyLjI0ODU2IDQ4MS44OTU2MDUsMjQyLjQyMTQ1MSBMNDgxLjg5NTYwNSwyNDIuNDIxNDUxIEw0ODEuODk1NjA1LDI0Mi40MjE0NTEgWiBNMzcxLjM2ODA3Nyw1MDAuMzE0NzAzIEMzNzEuMzY4MDc3LDQyOS4xMDA5MzggNDI5LjA5NjgyLDM3MS4zNjgwNzcgNTAwLjMxMzUyNiwzNzEuMzY4MDc3IEM1NzEuNTMzMTc0LDM3MS4zNjgwNzcgNjI5LjI2NDI3LDQyOS4xMDA5MzggNjI5LjI2NDI3LDUwMC4zMTQ3MDMgQzYyOS4yNjQyNyw1NzEuNTMwODIyIDU3MS41MzI1ODYsNjI5LjI2NTQ0NyA1MDAuMzEzNTI2LDYyOS4yNjU0NDcgQzQyOS4wOTY4Miw2MjkuMjY2MDM2IDM3MS4zNjgwNzcsNTcxLjUzMDgyMiAzNzEuMzY4MDc3LDUwMC4zMTQ3MDMgTDM3MS4zNjgwNzcsNTAwLjMxNDcwMyBMMzcxLjM2ODA3Nyw1MDAuMzE0NzAzIFogTTMzNC41Mjc1MjgsNTAwLjMxNDcwMyBDMzM0LjUyNzUyOCw1OTEuODg1NDI4IDQwOC43NDk4NjIsNjY2LjExMjQ2NyA1MDAuMzEzNTI2LDY2Ni4xMTI0NjcgQzU5MS44ODE4OTcsNjY2LjExMjQ2NyA2NjYuMTA0ODE5LDU5MS44ODU0MjcgNjY2LjEwNDgxOSw1MDAuMzE0NzAzIEM2NjYuMTA0ODE5LDQwOC43NDg2ODUgNTkxLjg4MTg5NywzMzQuNTI2OTQgNTAwLjMxMzUyNiwzMzQuNTI2OTQgQzQwOC43NDkyNzMsMzM0LjUyNzUyOCAzMzQuNTI3NTI4LDQwOC43NDkyNzMgMzM0LjUyNzUyOCw1MDAuMzE0NzAzIEwzMzQuNTI3NTI4LDUwMC4zMTQ3MDMgTDMzNC41Mjc1MjgsNTAwLjMxNDcwMyBaIE00NjMuNDczNTY2LDc1OC4yMTU2MDMgQzQ2My40NzM1NjYsNzY4LjM4MTQzNCA0NzEuNzIyMTI2LDc3Ni42MzcwNTQgNDgxLjg5NTYwNSw3NzYuNjM3MDU0IEw1MTguNzM3OTE5LDc3Ni42MzcwNTQgQzUyOC45MTEzOTgsNzc2LjYzNzA1NCA1MzcuMTU5OTU4LDc2OC4zODIwMjIgNTM3LjE1OTk1OCw3NTguMjE1NjAzIEM1MzcuMTU5OTU4LDc0OC4wMzYyNDEgNTI4LjkxMTM5OCw3MzkuNzkzNTY0IDUxOC43Mzc5MTksNzM5Ljc5MzU2NCBMNDgxLjg5NTYwNSw3MzkuNzkzNTY0IEM0NzEuNzIyNzE1LDczOS43OTM1NjQgNDYzLjQ3MzU2Niw3NDguMDM2MjQxIDQ2My40NzM1NjYsNzU4LjIxNTYwMyBMNDYzLjQ3MzU2Niw3NTguMjE1NjAzIEw0NjMuNDczNTY2LDc1OC4yMTU2MDMgWiBNNDI2LjYzMzAxOCw3MDIuOTUzNjA0IEM0MjYuNjMzMDE4LDcxMy4xMTgyNTkgNDM0Ljg3OTIyNSw3MjEuMzczODc4IDQ0NS4wNTIxMTUsNzIxLjM3Mzg3OCBMNTU1LjU3OTA1Niw3MjEuMzczODc4IEM1NjUuNzUxOTQ3LDcyMS4zNzM4NzggNTc0LjAwMDUwNyw3MTMuMTE4ODQ3IDU3NC4wMDA1MDcsNzAyLjk1MzYwNCBDNTc0LjAwMDUwNyw2OTIuNzcxODg5IDU2NS43NTE5NDcsNjg0LjUyODYyNCA1NTUuNTc5MDU2LDY4NC41Mjg2MjQgTDQ0NS4wNTIxMTUsNjg0LjUyODYyNCBDNDM0Ljg3ODYzNiw2ODQuNTI4MDM1IDQyNi42MzMwMTgsNjkyLjc3MTg4OSA0MjYuNjMzMDE4LDcwMi45NTM2MDQgTDQyNi42MzMwMTgsNzAyLjk1MzYwNCBMNDI2LjYzMzAxOCw3MDIuOTUzNjA0IFoiIGlkPSJTaGFwZSIgZmlsbD0iIzVFQjdGMyI+PC9wYXRoPgogICAgICAgIDwvZz4KICAgIDwvZz4KPC9zdmc+";
                    break;
            }
            // Assigns through the public setter, so the result is cached and IsSetIcon becomes
            // true. That is what lets later reads of Icon skip this switch entirely.
            Icon = icon;
            // Returns this instance in the same fluent style, and the Icon getter reads _Icon
            // straight off the returned object to produce its value.
            return this;
        }

        /// <summary>
        /// 页面显示的提示类型
        /// </summary>
        public virtual ResponseTipsType TipsType { get; set; } = ResponseTipsType.None;

        /// <summary>
        /// 首页点击地址
        /// </summary>
        public virtual string HomeUrl { get; set; } = "/";

        /// <summary>
        /// 版权名称
        /// </summary>
        public virtual string CopyrightName { get; set; } = string.Empty;

        /// <summary>
        /// 版权链接
        /// </summary>
        public virtual string CopyrightUrl { get; set; } = string.Empty;

        /// <summary>
        /// 设置页面背景
        /// 例如 : #ff0000 red blue
        /// </summary>
        public virtual string BodyBackGround { get; set; } = string.Empty;


        /// <summary>
        /// 边框圆角大小
        /// </summary>
        public virtual string BorderRadius { get; set; } = "5px";


    }
}
