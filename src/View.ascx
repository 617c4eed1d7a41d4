<%@ Control Language="C#" AutoEventWireup="true" Inherits="Sysato.Modules.CopySafePDF.View" %>
<div class="CopySafePDF" data-url="<%= Url %>" data-module-url="<%= ModuleUrl %>">
<script type="text/javascript">
    // Shows each [copysafepdf name='...' width='...' ...] tag in the page's text as its document.
    (function () {
        var mode = "<%= HttpUtility.JavaScriptStringEncode(Sysato.Modules.CopySafePDF.Data.CopySafeConfig.Mode) %>";
        var language = "<%= HttpUtility.JavaScriptStringEncode(Sysato.Modules.CopySafePDF.Data.CopySafeConfig.Language) %>";
        var url = "<%= HttpUtility.JavaScriptStringEncode(Url) %>", moduleUrl = "<%= HttpUtility.JavaScriptStringEncode(ModuleUrl) %>";
        var placeholder = "<%= HttpUtility.JavaScriptStringEncode(ImagePlaceholder) %>";
        function encode(text) {
            return String(text || "").replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/"/g, "&quot;");
        }
        function documentHtml(tag) {
            var a = {};
            tag.replace(/(\w+)='([^']*)'/g, function (match, key, value) { a[key] = value; });
            var size = ' width="' + encode(a.width) + '" height="' + encode(a.height) + '"';
            if (mode == "1")
                return '<img src="' + encode(placeholder) + '"' + size + ' alt="' + encode(a.name) + '" />';
            return '<object type="application/pdf" data="' + encode(url + a.name) + '"' + size +
                ' style="background-color:#' + encode(a.background) + '">' +
                '<param name="prints_allowed" value="' + encode(a.prints_allowed) + '" />' +
                '<param name="print_anywhere" value="' + encode(a.print_anywhere) + '" />' +
                '<param name="allow_capture" value="' + encode(a.allow_capture) + '" />' +
                '<param name="allow_remote" value="' + encode(a.allow_remote) + '" />' +
                '<param name="language" value="' + encode(language) + '" />' +
                '<a href="' + encode(moduleUrl + "download_no.html") + '">' + encode(a.name) + '</a></object>';
        }
        var walker = document.createTreeWalker(document.body, NodeFilter.SHOW_TEXT), nodes = [], node;
        while ((node = walker.nextNode()))
            if (node.parentNode.nodeName != "SCRIPT" && node.nodeValue.indexOf("[copysafepdf ") >= 0)
                nodes.push(node);
        nodes.forEach(function (node) {
            var span = document.createElement("span");
            span.innerHTML = node.nodeValue.split(/(\[copysafepdf [^\]]*\])/).map(function (part, i) {
                return i % 2 ? documentHtml(part) : encode(part);
            }).join("");
            node.parentNode.replaceChild(span, node);
        });
    })();
</script>
</div>
